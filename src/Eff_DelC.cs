using UnityEngine;

/// <summary>
/// Destroys its object one second after it starts.
/// </summary>
public class Eff_DelC : MonoBehaviour {
    float StartTime=0.0f;
    // Use this for initialization
    void Start()
    {
        StartTime = Time.time;
    }
    // Update is called once per frame
    void Update()
    {
        if (StartTime + 1.0f < Time.time)
            Destroy(gameObject);
    }
}
