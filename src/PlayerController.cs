/*
 * Lets one touch grab and drag the paddle: a touch that begins on the paddle's collider claims it
 * by finger id, later moves of that finger reposition the rigidbody inside the table bounds, and
 * lifting or cancelling releases it.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	private float sw;
	private float sh;
	private float radius;

	private Rigidbody2D rb;

	private bool isPicking;
	/// <summary>
	/// Finger id that owns the paddle, or -1 when none does.
	/// </summary>
	private int fingerID;

	private int touchIndex;

	private CircleCollider2D myCollider;

	private Vector3 originalPosition;

	private void Awake() {
		fingerID = -1;
		isPicking = false;
		rb = GetComponent<Rigidbody2D>();
		myCollider = GetComponent<CircleCollider2D>();
		originalPosition = transform.position;

		sh = Camera.main.orthographicSize;
		sw = sh * Camera.main.aspect;
		radius = GetComponent<CircleCollider2D>().radius;
		Debug.Log(myCollider + "/" + radius);
	}

	private void Update() {
		

		if (Input.touchCount > 0) {
			Touch[] myTouches = Input.touches;

			for	(int i = 0; i < Input.touchCount; i++) {
				Touch touch = myTouches[i];

				if (touch.phase == TouchPhase.Began) {
					// A second finger cannot take a paddle already held, and no grab starts once
					// the game is over; velocity is cleared so the paddle stops on pickup.
					if (myCollider.bounds.Contains((Vector2)Camera.main.ScreenToWorldPoint(touch.position)) && !isPicking && !Single<GameInfo>.ins.isGameOver) {
						rb.velocity = Vector2.zero;
						isPicking = true;
						fingerID = touch.fingerId;
					}
				} else if (touch.phase == TouchPhase.Moved) {
					if (touch.fingerId == fingerID && IsDragableArea(touch.position)) {
						if (isPicking) {
							// MovePosition moves the body through physics, so the paddle can push
							// the puck as it travels.
							rb.MovePosition(Camera.main.ScreenToWorldPoint(touch.position));
						}
					}
				} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					if (isPicking && touch.fingerId == fingerID) {
						isPicking = false;
						fingerID = -1;
					}
				}
			}
		}
	}

	public void Reset() {
		rb.velocity = Vector2.zero;
		transform.position = originalPosition;
		isPicking = false;
		fingerID = -1;
	}

	/// <summary>
	/// Checks the touch point, not the paddle, against the view inset by one radius; with sw
	/// 2.8125, sh 5 and radius 0.5 the finger must stay within 2.3125 in x and 4.5 in y, or that
	/// move is ignored.
	/// </summary>
	private bool IsDragableArea(Vector3 screenPoint) {
		Vector3 wsp = Camera.main.ScreenToWorldPoint(screenPoint);
		float cx = wsp.x;
		float cy = wsp.y;

		if (Mathf.Abs (cx) > (sw - radius)) {
			return false;
		}
		if (Mathf.Abs (cy) > (sh - radius)) {
			return false;
		}

		return true;
	}
}
