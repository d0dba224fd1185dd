/*
 * Moves a computer-controlled mallet by setting its Rigidbody2D velocity on every physics step,
 * either toward the puck or back toward a defense point. Both speeds and the hit cooldown scale
 * with GameInfo.ins.Level. An attack runs only while isAttack is true and lastHit has passed the
 * cooldown. Touching the puck zeroes lastHit and clears isAttack, and within this class isAttack
 * is only ever set false.
 */
using UnityEngine;

public class AIPlayer : MonoBehaviour
{
	public PlayerController player;
    
    public float attackSpeed = 3f;
    public float defenseSpeed = 2f;
    public float lastHit;
    public GameObject puck;
    public bool isAttack;
    public Transform defensePos;
    public GameObject background;

    private Rigidbody2D rb;

    private Vector3 pos;
    private Vector3 originalPosition;
    private Vector3 pPos;

    private Vector2 pVel;

    void Start ()
    {
        rb = GetComponent<Rigidbody2D>();
        originalPosition = transform.position;

        isAttack = false;
    }

    void FixedUpdate ()
    {
        lastHit += Time.deltaTime;

        // COOLDOWN is a float, so the division is not integer: at level 3 the wait is 1/3, about
        // 0.33 s, and at level 1 it is a full second.
        if(lastHit >= Constants.COOLDOWN / GameInfo.ins.Level && isAttack == true)
            Attack();
        else
            Defense();
    }

    /// <summary>
    /// 컴퓨터 퍽 타격
    /// </summary>
    void Attack()
    {
        pPos = puck.transform.position;
        pos = transform.position;

        int level = GameInfo.ins.Level;

        // Velocity grows with distance, so the mallet slows as it closes in: speed 3 at level 2
        // with the puck 1 unit away gives 6 units/s.
        rb.velocity = attackSpeed * level * (pPos - pos);
    }

    /// <summary>
    /// 컴퓨터 원위치 복귀
    /// </summary>
    void Defense()
    {
        pos = transform.position;

        int level = GameInfo.ins.Level;

        rb.velocity = defenseSpeed * level * (defensePos.position - pos);
    }

    /// <summary>
    /// 컴퓨터 타격
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.CompareTag("Puck"))
        {
            lastHit = 0f;
            isAttack = false;
        }
    }

    /// <summary>
    /// Puts the mallet back at the position recorded in Start and stops it.
    /// </summary>
    public void Reset()
    {
        transform.position = originalPosition;
        rb.velocity = Vector2.zero;
    }
}
