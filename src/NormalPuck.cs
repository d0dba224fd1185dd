/*
 * Drives the air-hockey puck: each frame it nudges the puck away from the table edges when it
 * stalls there, restores wall highlights after a short flash, and, once a goal is registered,
 * steps a frame-by-frame goal animation. Collisions play sounds and spawn effects. Goal triggers
 * add to the shared scores in GameInfo and set Goal_St. Update then calls Eff_state_Logic every
 * frame until that state machine resets positions, checks for a win and returns Goal_St to 0.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames.BasicApi;


public class NormalPuck : MonoBehaviour {

	/// <summary>
	/// Force pushed back toward the centre each frame while the puck lingers near an edge and moves
	/// slower than minVelOnEdge along that axis.
	/// </summary>
	public float forceOnEdge = 5f;
	public float minVelOnEdge = 1f;
	public GameController gameController;
	public GameUI gameUI;
	/// <summary>
	/// Half-width and half-height of the camera view in world units, taken from the orthographic
	/// size and aspect in Awake.
	/// </summary>
	private float sw;
	private float sh;
	private Rigidbody2D rb;
	private float radius;
	public AIPlayer ai;

	/// <summary>
	/// Renderers of the eight wall segments, filled as walls are hit; Update reads an entry only
	/// after its HitWallState slot has been set, so unfilled slots are never touched.
	/// </summary>
	private SpriteRenderer[] HitPointWall=new SpriteRenderer[8];
	/// <summary>
	/// Time.time of each wall's last hit, or 0 when the wall shows its normal colour.
	/// </summary>
	private float[] HitWallState;
	public float GoalDeleayTime;
	/// <summary>
	/// Goal animation state: 0 is idle, 1 to 10 run a player 1 goal and 11 to 20 a player 2 goal;
	/// any nonzero value makes Update run Eff_state_Logic.
	/// </summary>
	public int Goal_St;
	private GameObject _Whate;
	private GameObject GoalText;
	private Vector3 gtxMove;
	private int csaCount;
	private int Next_GST;


	private void Awake() {

		sh = Camera.main.orthographicSize;
		sw = sh * Camera.main.aspect;

		rb = GetComponent<Rigidbody2D>();
		radius = GetComponent<CircleCollider2D>().radius;
		Goal_St = 0;
	}
	void Start ()
	{
		// Sized from HitPointWall, so it always has eight slots matching the renderer indices.
		HitWallState=new float[HitPointWall.Length];
		for (int i = 0; i < HitPointWall.Length; i++) {
			HitWallState[i]=0;
		}
	}

	void Update () {
		
		Vector3 position = transform.position;

		// The edge band is three radii wide; with sh 5, aspect 0.5625 and radius 0.5, sw is 2.8125
		// and the right-edge push applies once x passes 1.3125.
		if (position.x > sw - 3f * radius) {
			if (Mathf.Abs (rb.velocity.x) < minVelOnEdge) {
				rb.AddForce (new Vector2 (-forceOnEdge, 0));
			}
		}
		if (position.x < -(sw - 3f * radius)) {
			if (Mathf.Abs (rb.velocity.x) < minVelOnEdge) {
				rb.AddForce (new Vector2 (forceOnEdge, 0));
			}
		}
		if (position.y > sh - 3f * radius) {
			if (Mathf.Abs (rb.velocity.y) < minVelOnEdge) {
				rb.AddForce (new Vector2 (0,-forceOnEdge));
			}
		}
		if (position.y < -(sh - 3f * radius)) {
			if (Mathf.Abs (rb.velocity.y) < minVelOnEdge) {
				rb.AddForce (new Vector2 (0,forceOnEdge));
			}
		}

		for (int i = 0; i < HitPointWall.Length; i++) {

			// Restores white 0.1 s after the hit; resetting the slot to 0 stops the colour being
			// rewritten every frame.
			if(HitWallState[i]!=0&&HitWallState[i]+0.1f<Time.time)
			{
				HitWallState[i]=0;
				HitPointWall[i].color=new Color(1,1,1);
			}
		}

		// The goal animation advances one state per frame from here, so its durations are counted
		// in frames.
		if (Goal_St != 0) {
			Eff_state_Logic ();
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		// The hit effect appears at the paddle's position, while the wall effects below appear at
		// the puck.
		if(other.gameObject.CompareTag("Player")||other.gameObject.CompareTag("AIPlayer"))
		{
			Single<GameInfo>.ins.OneSoundPlay("hitPuck");
			if(Single<GameInfo>.ins.Option_Eff==1)
			{
				GameObject p=GameObject.Instantiate(Resources.Load("Prefabs/Effect/Eff_hit")) as GameObject;
				p.transform.position=other.transform.position;
			}
		}
		if(other.gameObject.CompareTag("Wall"))
		{
			int PointNUM=0;
			Single<GameInfo>.ins.OneSoundPlay("hitPuck");
			if(Single<GameInfo>.ins.Option_Eff==1)
			{
				GameObject p=GameObject.Instantiate(Resources.Load("Prefabs/Effect/Eff_HitWall")) as GameObject;
				p.transform.position=this.transform.position;
			}
			// The circle effect is spawned on every wall hit, whatever Option_Eff says.
			GameObject p1=GameObject.Instantiate(Resources.Load("Prefabs/Effect/Eff_HitWall_circle")) as GameObject;
			p1.transform.position=this.transform.position;

			// Maps the wall's object name to its slot; a name not listed leaves PointNUM at 0.
			if(other.gameObject.name.Equals("LeftTopWall"))
				PointNUM=0;
			if(other.gameObject.name.Equals("LeftBottomWall"))
				PointNUM=1;
			if(other.gameObject.name.Equals("RightTopWall"))
				PointNUM=2;
			if(other.gameObject.name.Equals("RightBottomWall"))
				PointNUM=3;
			if(other.gameObject.name.Equals("TopLeftWall"))
				PointNUM=4;
			if(other.gameObject.name.Equals("TopRightWall"))
				PointNUM=5;
			if(other.gameObject.name.Equals("BottomLeftWall"))
				PointNUM=6;
			if(other.gameObject.name.Equals("BottomRightWall"))
				PointNUM=7;


			// The child named Render is darkened to half grey and timestamped so Update can
			// restore it.
			HitPointWall[PointNUM]=other.transform.FindChild("Render").GetComponent<SpriteRenderer>();
			HitPointWall[PointNUM].color=new Color(0.5f,0.5f,0.5f);
			HitWallState[PointNUM]=Time.time;
		}
	}

	/// <summary>
	/// Plays the score sound and then waits half a second before finishing; it only runs when
	/// started as a coroutine.
	/// </summary>
	protected IEnumerator OnGoal () {
		Single<GameInfo>.ins.OneSoundPlay("score");

		yield return new WaitForSeconds (0.5f);
	}

	//Goal_St 1->10
	protected void Player1Goal()
	{
		Single<GameInfo>.ins.OneSoundPlay("score");
		// The score is raised at once, while the reset and the win check wait until the animation
		// reaches state 10.
		Single<GameInfo>.ins.score1 ++;
		Goal_St = 1;
	}
	//Goal_St 11->20
	protected void Player2Goal()
	{
		Single<GameInfo>.ins.OneSoundPlay("score");
		Single<GameInfo>.ins.score2 ++;
		Goal_St = 11;
	}

	protected virtual void OnTriggerEnter2D(Collider2D other){
		// Entering Goal1 counts as a point for player 2, and entering Goal2 as a point for player
		// 1.
		if (other.CompareTag ("Goal1")) {
			Player2Goal();
		}
		if (other.CompareTag ("Goal2")) {
			Player1Goal();
		}
	}
	/// <summary>
	/// Runs the same finish as states 10 and 20 when Goal_St is exactly one of those, then sets
	/// Goal_St to 0 whatever it was, which halts Eff_state_Logic.
	/// </summary>
	public void GoalEffEndLogic()
	{
		if (Goal_St == 10) {

			//1P GOAL
			gameController.ResetPosition (1);
			
			//solo 골
			if(Single<GameInfo>.ins.NowMode==1)
			{
				Debug.Log("플레이어 골");
				Single<GameInfo>.ins.SoloPlayGoalCount++;
				//리더보드 등록
				Single<GPlayManager>.ins._AddLeaderboardData("YOUR_LEADERBOARD_ID_GET_GOAL",Single<GameInfo>.ins.SoloPlayGoalCount);
				
				// The checks are independent, so every threshold already passed is submitted again
				// on each goal; at 60 goals both the 10 and the 50 achievements are sent.
				if(Single<GameInfo>.ins.SoloPlayGoalCount>=10)
				{
					Single<GPlayManager>.ins._AddAchievements("YOUR_ACHIEVEMENT_ID_GET_GOAL_10");
				}
				if(Single<GameInfo>.ins.SoloPlayGoalCount>=50)
				{
					Single<GPlayManager>.ins._AddAchievements("YOUR_ACHIEVEMENT_ID_GET_GOAL_50");
				}
				if(Single<GameInfo>.ins.SoloPlayGoalCount>=100)
				{
					Single<GPlayManager>.ins._AddAchievements("YOUR_ACHIEVEMENT_ID_GET_GOAL_100");
				}
			}
			else
			{Debug.Log("1P 골");}
			// Uses equality, so the win fires only on the goal that brings score1 exactly to
			// SCORE_TO_WIN.
			if (Single<GameInfo>.ins.score1 == Constants.SCORE_TO_WIN) {
				Single<GameInfo>.ins.isGameOver=true;
				gameUI.P1Win();
			}
		}

		if (Goal_St == 20) {
			gameController.ResetPosition (-1);
			if (Single<GameInfo>.ins.score2 == Constants.SCORE_TO_WIN) {
				Single<GameInfo>.ins.isGameOver=true;
				gameUI.P2Win();
			}
		}
		Goal_St = 0;
	}
	
	public void Eff_state_Logic()
	{
		switch(Goal_St)
		{
		
		//1P flash
		case 1:
			_Whate=GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Effect/Whate"));
			// State 2 keeps the white flash until more than 0.15 s have passed, then destroys it.
			GoalDeleayTime=Time.time+0.15f;
			Goal_St=2;
			break;
		case 2:
			if(GoalDeleayTime<Time.time)
			{
				if(_Whate!=null)
				{
					GameObject.Destroy(_Whate);
				}
				Goal_St=3;
			}
			break;
		//1p --> GoalText
		case 3:
			GameObject Ga1=GameObject.Instantiate(Resources.Load("Prefabs/Effect/Eff_Goal")) as GameObject;
			// The player 1 goal effect is placed at y 11.51; the player 2 effect goes to -11.51 in
			// state 13.
			Ga1.transform.localPosition=new Vector3(0, 11.51f, 0);
			csaCount=1;
			Next_GST=0;

			Goal_St=4;
			break;
		case 4:
			GoalText=GameObject.Instantiate(Resources.Load("Prefabs/Effect/GoalText")) as GameObject;
			GoalText.transform.localPosition=new Vector3(12, -5, 0);
			Goal_St=5;
			break;
		//move
		case 5:
			// Slides the text 0.2 units left per frame from x 12, so it reaches 0 after about 60
			// frames.
			gtxMove=GoalText.transform.localPosition;
			gtxMove.x-=0.2f;
			GoalText.transform.localPosition=gtxMove;
			
			if(gtxMove.x<=0)
			{
				Goal_St=6;
			}
			break;
		//scale
		case 6:
			// Grows x and y by 0.2 per frame until x exceeds 3.5; from a scale of 1 that takes 13
			// frames, after which the text is destroyed.
			gtxMove=GoalText.transform.localScale;
			gtxMove.x+=0.2f;
			gtxMove.y+=0.2f;
			GoalText.transform.localScale=gtxMove;
			
			if(gtxMove.x>3.5f)
			{
				Destroy(GoalText);
				Goal_St=10;
			}
			break;
		// Final player 1 state: calls ResetPosition(1), updates the solo-mode goal count,
		// leaderboard and achievements, and ends the game if score1 has reached the target.
		case 10:
			
			//1P GOAL
			gameController.ResetPosition (1);
			
			//solo 골
			if(Single<GameInfo>.ins.NowMode==1)
			{
				Debug.Log("플레이어 골");
				Single<GameInfo>.ins.SoloPlayGoalCount++;
				//리더보드 등록
				Single<GPlayManager>.ins._AddLeaderboardData("YOUR_LEADERBOARD_ID_GET_GOAL",Single<GameInfo>.ins.SoloPlayGoalCount);
				
				if(Single<GameInfo>.ins.SoloPlayGoalCount>=10)
				{
					Single<GPlayManager>.ins._AddAchievements("YOUR_ACHIEVEMENT_ID_GET_GOAL_10");
				}
				if(Single<GameInfo>.ins.SoloPlayGoalCount>=50)
				{
					Single<GPlayManager>.ins._AddAchievements("YOUR_ACHIEVEMENT_ID_GET_GOAL_50");
				}
				if(Single<GameInfo>.ins.SoloPlayGoalCount>=100)
				{
					Single<GPlayManager>.ins._AddAchievements("YOUR_ACHIEVEMENT_ID_GET_GOAL_100");
				}
			}
			else
			{Debug.Log("1P 골");}
			if (Single<GameInfo>.ins.score1 == Constants.SCORE_TO_WIN) {
				Single<GameInfo>.ins.isGameOver=true;
				gameUI.P1Win();
			}

			// Returning to 0 stops Update from calling this method.
			Goal_St=0;
			break;
		//2P flash
		case 11:
			// Player 2 states mirror 1 to 10, with the effect at the bottom and the text starting
			// at y 5, but without the solo-mode bookkeeping.
			_Whate=GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Effect/Whate"));
			GoalDeleayTime=Time.time+0.15f;
			Goal_St=12;
			break;
		case 12:
			if(GoalDeleayTime<Time.time)
			{
				if(_Whate!=null)
				{
					GameObject.Destroy(_Whate);
				}
				Goal_St=13;
			}
			break;
		//2p --> Goaltex
		case 13:
			GameObject Ga2=GameObject.Instantiate(Resources.Load("Prefabs/Effect/Eff_Goal")) as GameObject;
			Ga2.transform.localPosition=new Vector3(0,-11.51f,0);
			csaCount=1;
			Next_GST=0;
			
			Goal_St=14;
			break;
		case 14:
			GoalText=GameObject.Instantiate(Resources.Load("Prefabs/Effect/GoalText")) as GameObject;
			GoalText.transform.localPosition=new Vector3(12, 5, 0);
			Goal_St=15;
			break;
		//move
		case 15:
			gtxMove=GoalText.transform.localPosition;
			gtxMove.x-=0.2f;
			GoalText.transform.localPosition=gtxMove;
			
			if(gtxMove.x<=0)
			{
				Goal_St=16;
			}
			break;
		//scale
		case 16:
			gtxMove=GoalText.transform.localScale;
			gtxMove.x+=0.2f;
			gtxMove.y+=0.2f;
			GoalText.transform.localScale=gtxMove;
			
			if(gtxMove.x>3.5f)
			{
				Destroy(GoalText);
				Goal_St=20;
			}
			
			break;
		// Calls ResetPosition(-1) and checks score2 for the win.
		case 20:
			gameController.ResetPosition (-1);
			if (Single<GameInfo>.ins.score2 == Constants.SCORE_TO_WIN) {
				Single<GameInfo>.ins.isGameOver=true;
				gameUI.P2Win();
			}

			Goal_St=0;
			break;
		}
	}
}
