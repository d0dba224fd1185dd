/*
 * Plays a goal burst. Each frame the object's own sprite grows from 0.7 by 0.1 per axis, and a
 * spawned white ring sprite grows from 1 by 0.2. Each is destroyed once its x scale passes its
 * limit: 5 for the object and 7 for the ring.
 */
using UnityEngine;

public class Eff_Goal : MonoBehaviour {
    GameObject SubEff;
    Vector3 SubChangeSize;

    Vector3 ChangeSize;
    float SizeUp=0.1f;
	float MaxSize=5;
	// Use this for initialization
	void Start () {
        transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        SubEff = new GameObject();
        SubEff.AddComponent<SpriteRenderer>();
        SubEff.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Image/Effect_Circles/White_Circle_line");
        // SubEff has no parent, so its local position is the world position, placing the ring on
        // this effect.
        SubEff.transform.localPosition = transform.position;
        SubEff.transform.localScale = new Vector3(1f, 1f, 1f);
        SubEff.GetComponent<SpriteRenderer>().sortingLayerName = "objects";
        SubEff.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1,0.5f);
	}
	
	// Update is called once per frame
	void Update () {
        ChangeSize=transform.localScale;
        ChangeSize.x+=SizeUp;
        ChangeSize.y+=SizeUp;
        ChangeSize.z+=SizeUp;
        // Destroy takes effect at the end of the frame, so the scale assignment below still runs
        // this frame.
        if (ChangeSize.x > MaxSize)
            Destroy(gameObject);
        transform.localScale = ChangeSize;

        if (SubEff != null)
        {
            SubChangeSize = SubEff.transform.localScale;
            SubChangeSize.x += SizeUp * 2;
            SubChangeSize.y += SizeUp * 2;
            SubChangeSize.z += SizeUp * 2;
            // The ring passes 7 after about 31 frames, while the main sprite needs about 44 frames
            // to pass 5. The ring is therefore gone first, and the null check then skips its
            // block.
            if (SubChangeSize.x > MaxSize + 2)
                Destroy(SubEff);
            SubEff.transform.localScale = SubChangeSize;
        }
	}
}
