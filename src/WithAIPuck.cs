/*
 * Drives the puck in the mode against the AI. Goal triggers score for the opposite player,
 * AttackArea triggers toggle the AI's attack flag, and collisions play sounds and spawn effects. A
 * wall hit greys that wall's "Render" sprite and records the time. Update returns each wall to
 * white 0.1 seconds later, and runs the inherited goal effect logic while Goal_St is non-zero.
 */
using UnityEngine;

public class WithAIPuck : NormalPuck {
    public AIPlayer ai;
    /// <summary>
    /// The time of each wall's last hit, by wall slot; 0 means the wall is not greyed.
    /// </summary>
    private float[] HitWallState;
    /// <summary>
    /// Eight slots, one per named wall, filled with the wall's renderer on its first hit.
    /// </summary>
    private SpriteRenderer[] HitPointWall=new SpriteRenderer[8];

	// Use this for initialization
	void Start () {
        HitWallState = new float[HitPointWall.Length];
        for (int i = 0; i < HitPointWall.Length; i++)
            HitWallState[i] = 0.0f;
	}
	// Update is called once per frame
	void Update () {
        for (int i = 0; i < HitPointWall.Length; i++)
        {
            if (HitWallState[i] != 0)
            {
                // For example, a hit at 12.30 s turns back to white on the first frame after 12.40
                // s.
                if (HitWallState[i] + 0.1f < Time.time)
                {
                    HitWallState[i] = 0;
                    HitPointWall[i].color = new Color(1, 1, 1);
                }
            }
        }
        if (Goal_St != 0)
            Eff_state_Logic();
	}
    protected override void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Goal1"))
        {
            // Goal1 credits player 2 and Goal2 credits player 1.
            Player2Goal();
        }
        if (other.CompareTag("Goal2"))
        {
            Player1Goal();
        }
        if (other.CompareTag("AttackArea"))
        {
            ai.isAttack = true;
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("AttackArea"))
        {
            // Stay re-asserts the flag while the puck remains inside the area; Exit clears it.
            ai.isAttack = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("AttackArea"))
        {
            ai.isAttack = false;
        }
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("AIPlayer"))
        {
            Single<GameInfo>.ins.OneSoundPlay("hitPuck");
            if (Single<GameInfo>.ins.Option_Eff == 1)
            {
                GameObject eff = Instantiate(Resources.Load("Prefabs/Effect/Eff_hit") as GameObject);
                eff.transform.position = other.transform.position;
            }
        }
        if (other.gameObject.CompareTag("Wall"))
        {
            int PointNUM=0;
            Single<GameInfo>.ins.OneSoundPlay("hitPuck");
            Debug.Log(other.gameObject.name);
            if (Single<GameInfo>.ins.Option_Eff == 1)
            {
                GameObject eff = Instantiate(Resources.Load("Prefabs/Effect/Eff_HitWall") as GameObject);
                eff.transform.position = transform.position;
            }
            // The circle effect spawns on every wall hit, whatever Option_Eff is set to.
            GameObject eff2 = Instantiate(Resources.Load("Prefabs/Effect/Eff_HitWall_circle") as GameObject);
            eff2.transform.position = transform.position;
            // Maps each wall name to its slot. A wall whose name matches none of these keeps slot
            // 0.
            if (other.gameObject.name.Equals("LeftTopWall"))
            {
                PointNUM = 0;
            }
            if (other.gameObject.name.Equals("LeftBottomWall"))
            {
                PointNUM = 1;
            }
            if (other.gameObject.name.Equals("RightTopWall"))
            {
                PointNUM = 2;
            }
            if (other.gameObject.name.Equals("RightBottomWall"))
            {
                PointNUM = 3;
            }
            if (other.gameObject.name.Equals("TopLeftWall"))
            {
                PointNUM = 4;
            }
            if (other.gameObject.name.Equals("TopRightWall"))
            {
                PointNUM =5;
            }
            if (other.gameObject.name.Equals("BottomLeftWall"))
            {
                PointNUM = 6;
            }
            if (other.gameObject.name.Equals("BottomRightWall"))
            {
                PointNUM = 7;
            }
            // Looks up the wall's child named "Render" on each hit and stores its renderer, so
            // Update can restore its colour.
            HitPointWall[PointNUM] = other.transform.FindChild("Render").GetComponent<SpriteRenderer>();
            HitPointWall[PointNUM].color = new Color(0.5f, 0.5f, 0.5f);
            HitWallState[PointNUM] = Time.time;
        }
    }
}
