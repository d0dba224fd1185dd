/*
 * Grows the object from 0.7 scale by 0.05 per frame, destroying it once its scale passes 2.2.
 */
using UnityEngine;

public class Eff_Wall : MonoBehaviour {

	Vector3 ChangeSize;
	float SizeUp = 0.05f;
	float MaxSize = 2.2f;
	
	void Start ()
    {
		this.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
	}
	
	void Update ()
    {
        ChangeSize = this.transform.localScale;
        ChangeSize.x += SizeUp;
        ChangeSize.y += SizeUp;
        ChangeSize.z += SizeUp;
        // Only x is checked because every axis grows by the same step.
        if (ChangeSize.x > MaxSize)
        {
            Destroy(gameObject);
        }
        this.transform.localScale = ChangeSize;
	}
}
