/*
 * Drives a ball's bouncing. Outside the InGame popup state the ball is frozen as kinematic. In
 * game, it may first drift sideways as a trigger without gravity, then gets one initial push and a
 * size-based jump strength. After that, collisions with the left, right and bottom borders kick it
 * back into play. Hitting the dead border adds the ball's value to ProcessManager and destroys it.
 * _currentForce holds the current horizontal direction, which the first floor bounce uses.
 */
using UnityEngine;

public class BallJumpScript : MonoBehaviour
{
	public enum TouchType
	{
		Left,
		Right,
		Bottom
	}

	public float ballForce = 200f;

	protected float _ballForceY = 400f;

	[HideInInspector]
	public bool _leftStart;

	protected Rigidbody2D myRB;

	protected Collider2D myCollider;

	protected float _currentForce;

	protected TouchType touchType;

	protected bool _isTouch;

	protected int indexTouch;

	protected BallSize ballSize;

	protected bool _firstTouch;

	protected bool _ingame;

	[HideInInspector]
	public bool _noGravity;

	/// <summary>
	/// Seconds of gravity-free drift. The countdown only runs while in game.
	/// </summary>
	protected float _timeForNoGravity = 1f;

	protected bool _checkNoDeploy;

	/// <summary>
	/// One-shot flag: the initial push and SettingBall run once, after any no-gravity phase has
	/// ended.
	/// </summary>
	protected bool _waitingSetting = true;

	private void Start()
	{
		myRB = GetComponent<Rigidbody2D>();
		ballSize = GetComponent<BallSize>();
		myCollider = GetComponent<Collider2D>();
		// When _leftStart is true, _currentForce is positive, which points toward +x.
		if (_leftStart)
		{
			_currentForce = ballForce;
		}
		else
		{
			_currentForce = -ballForce;
		}
	}

	private void Update()
	{
		if (SingletonOneScene<PopupManager>.Instance.PopupCurrentType == PopupManager.PopupType.InGame)
		{
			_ingame = true;
		}
		else
		{
			_ingame = false;
		}
		if (_ingame)
		{
			// Set every in-game frame because the else branch makes the body kinematic whenever
			// another popup state is active.
			myRB.bodyType = RigidbodyType2D.Dynamic;
			if (_noGravity)
			{
				myRB.gravityScale = 0f;
				myCollider.isTrigger = true;
				MovingWithNoGravitation();
				if ((_timeForNoGravity -= Time.deltaTime) < 0f)
				{
					_noGravity = false;
				}
			}
			else if (_waitingSetting)
			{
				// The push is a third of the horizontal force plus 100 upward, so ballForce 200
				// facing +x gives about (66.7, 100). Turning the trigger off lets the ball collide
				// with the borders again.
				myRB.AddForce(new Vector2(_currentForce / 3f, 100f));
				myCollider.isTrigger = false;
				SettingBall();
				_waitingSetting = false;
			}
		}
		else
		{
			myRB.velocity = Vector3.zero;
			myRB.angularVelocity = 0f;
			myRB.bodyType = RigidbodyType2D.Kinematic;
		}
	}

	private float CheckVelocityX(float value)
	{
		float speed = Mathf.Abs(value);
		// Adds 0.2 to the magnitude and keeps the sign, so -1.5 becomes -1.7.
		float sign = value / speed;
		speed += 0.2f;
		return speed * sign;
	}

	private void MovingWithNoGravitation()
	{
		if (_leftStart)
		{
			// Moves 2 units per second in local space.
			transform.Translate(Vector2.right * Time.deltaTime * 2f);
		}
		else
		{
			transform.Translate(Vector2.left * Time.deltaTime * 2f);
		}
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (other.collider == SingletonOneScene<BorderControls>.Instance.L_Border)
		{
			_isTouch = true;
			touchType = TouchType.Left;
		}
		if (other.collider == SingletonOneScene<BorderControls>.Instance.R_Border)
		{
			_isTouch = true;
			touchType = TouchType.Right;
		}
		if (other.collider == SingletonOneScene<BorderControls>.Instance.B_Border)
		{
			_isTouch = true;
			touchType = TouchType.Bottom;
		}
		// Destroy is deferred, so AddForceWhenTouch still runs for this collision.
		if (other.collider == SingletonOneScene<BorderControls>.Instance.Dead_Border)
		{
			SingletonOneScene<ProcessManager>.Instance.AddProcess(ballSize.BallValue);
			Object.Destroy(gameObject);
		}
		AddForceWhenTouch();
	}

	private void AddForceWhenTouch()
	{
		if (!_isTouch)
		{
			return;
		}
		// The divisor is 2 or 3 because the upper bound is excluded, so a side bounce pushes with
		// a half or a third of ballForce.
		int divisor = Random.Range(2, 4);
		float y = myRB.velocity.y;
		float x = myRB.velocity.x;
		switch (touchType)
		{
		case TouchType.Left:
			// Horizontal velocity is zeroed before the push so the side kick fully reverses
			// direction. _currentForce records the new direction.
			myRB.velocity = new Vector2(0f, y);
			myRB.AddForce(new Vector2(ballForce / divisor, 0f));
			_currentForce = ballForce;
			break;
		case TouchType.Right:
			myRB.velocity = new Vector2(0f, y);
			myRB.AddForce(new Vector2(-ballForce / divisor, 0f));
			_currentForce = -ballForce;
			break;
		case TouchType.Bottom:
			// The first floor contact discards all velocity and jumps with _ballForceY in the
			// direction stored in _currentForce.
			if (!_firstTouch)
			{
				myRB.velocity = Vector2.zero;
				myRB.AddForce(new Vector2(_currentForce / divisor, _ballForceY));
				_firstTouch = true;
			}
			else
			{
				if (Mathf.Abs(x) < 0.2f)
				{
					// A horizontal speed near zero is replaced by ±0.2 with a random sign, so the
					// ball never bounces straight up. Vertical velocity is then reset, so every
					// bounce starts from the same upward force.
					x = 0.2f * (Random.Range(0, 2) != 0 ? -1 : 1);
				}
				myRB.velocity = new Vector2(x, 0f);
				myRB.AddForce(new Vector2(x, _ballForceY));
			}
			break;
		}
		_isTouch = false;
	}

	private void SettingBall()
	{
		// Larger sizes jump harder, from 400 for S1 to 460 for S4. Gravity scale is 0.8 for every
		// size.
		switch (ballSize.ballSize)
		{
		case BallSize.BallSizeType.S1:
			myRB.gravityScale = 0.8f;
			_ballForceY = 400f;
			break;
		case BallSize.BallSizeType.S2:
			myRB.gravityScale = 0.8f;
			_ballForceY = 419.99997f;
			break;
		case BallSize.BallSizeType.S3:
			myRB.gravityScale = 0.8f;
			_ballForceY = 440f;
			break;
		case BallSize.BallSizeType.S4:
			myRB.gravityScale = 0.8f;
			_ballForceY = 460f;
			break;
		}
	}
}
