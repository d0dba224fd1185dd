/*
 * Stretches this object so its own box collider's size matches the full camera view width and
 * height.
 */
using UnityEngine;

public class ScreenScale : MonoBehaviour {
	
	private void Start() {
		Debug.Log("Back Ground Setting");
		float orgbw = GetComponent<BoxCollider2D>().size.x;
		float orgbh = GetComponent<BoxCollider2D>().size.y;
		
		float sh = Camera.main.orthographicSize*2.0f;
		float sw = sh * Camera.main.aspect;
		
		float scalex = sw / orgbw;
		float scaley = sh / orgbh;
		
		transform.localScale = new Vector3 (scalex, scaley, 1);
	}
}
