/*
 * Moves an object back and forth along x between about -500 and 500 and pulses its scale between
 * about 0.5 and 1.5, one step per frame. Start places it at the left edge. Each direction flag
 * flips only after its bound is passed, so the value can go past a bound by up to one step.
 */
using UnityEngine;

public class titleBackLightMove : MonoBehaviour {
    public float MoveSpeed = 0.3f;
    public float SizeSpeed = 0.005f;

    private RectTransform ThisDeltaSize;

    bool MoveRight = true;
    bool MoveUp = true;
    bool UpSize = true;

    void Start() {
        Vector3 pos = new Vector3(-500.0f, 1.4f, 2.0f);

        this.transform.localPosition = pos;
    }

	// Update is called once per frame
	void Update () {
        Vector3 pos = this.transform.localPosition;
        Vector3 size = this.transform.localScale;

        if (MoveRight)
        {
            // Right
            pos.x += MoveSpeed;
            if (pos.x > 500)
            {
                MoveRight = false;
            }
        }
        else
        {
            // Left
            pos.x -= MoveSpeed;
            if (pos.x < -500)
            {
                MoveRight = true;
            }
        }

        if (UpSize)
        {
            size.x += SizeSpeed;
            size.y += SizeSpeed;
            // x and y change together, so a uniform starting scale stays uniform; z is never
            // changed.
            if (size.x > 1.5)
            {
                UpSize = false;
            }
        }
        else
        {
            size.x -= SizeSpeed;
            size.y -= SizeSpeed;
            if (size.x < 0.5)
            {
                UpSize = true;
            }
        }
        this.transform.localPosition = pos;
        this.transform.localScale = size;
	}
}
