using UnityEngine;

/// <summary>
/// Sets the same alpha on every listed sprite, with the colour forced to white, but only in frames
/// where AlpaValue has changed.
/// </summary>
public class CharAlpaAni : MonoBehaviour
{
    public SpriteRenderer[] ChildSPR;
    public float AlpaValue;

    float OldAlpaValue;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	    // OldAlpaValue starts at 0, so an AlpaValue of 0 is never applied on the first frame.
	    if( OldAlpaValue != AlpaValue )
        {
            int i=0;
            OldAlpaValue = AlpaValue;

            for(i=0;i<ChildSPR.Length;i++)
            {
                ChildSPR[i].color = new Color(1.0f, 1.0f, 1.0f, OldAlpaValue);
            }
        }
	}
}
