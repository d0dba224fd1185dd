/*
 * Stretches this object so the background collider's size fills the camera view; an orthographic
 * size of 5 and aspect 0.5625 against a 10 by 20 collider give a scale of 0.5625 by 0.5.
 */
using UnityEngine;

public class PlaygroundScaling : MonoBehaviour {

	public GameObject background;
	public SpriteRenderer PuckImage;
	public SpriteRenderer Player_1;
	public SpriteRenderer Player_2;

	private void Start() {
		Debug.Log("Back Ground Setting");
		float orgbw = background.GetComponent<BoxCollider2D>().size.x;
		float orgbh = background.GetComponent<BoxCollider2D>().size.y;
		
		float sh = Camera.main.orthographicSize*2.0f;
		float sw = sh * Camera.main.aspect;

		float scalex = sw / orgbw;
		float scaley = sh / orgbh;

		transform.localScale = new Vector3 (scalex, scaley, 1);
	}
}
