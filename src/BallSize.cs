/*
 * Sets a ball's scale and value from its size in Start. Each size step adds 0.75 to every scale
 * axis. The values 1, 3, 7 and 15 equal the number of balls, the ball itself included, that
 * BallDestroy's splitting produces from that size, for example 1 + 2×7 = 15 for S4.
 */
using UnityEngine;

public class BallSize : MonoBehaviour
{
	public enum BallSizeType
	{
		S1,
		S2,
		S3,
		S4
	}

	public BallSizeType ballSize;

	protected float ballValue;

	protected float _scaleAdd = 0.75f;

	public float BallValue => ballValue;

	private void Start()
	{
		switch (ballSize)
		{
		case BallSizeType.S1:
			ballValue = 1f;
			break;
		case BallSizeType.S2:
			transform.localScale += new Vector3(_scaleAdd, _scaleAdd, _scaleAdd);
			ballValue = 3f;
			break;
		case BallSizeType.S3:
			transform.localScale += new Vector3(_scaleAdd * 2f, _scaleAdd * 2f, _scaleAdd * 2f);
			ballValue = 7f;
			break;
		case BallSizeType.S4:
			transform.localScale += new Vector3(_scaleAdd * 3f, _scaleAdd * 3f, _scaleAdd * 3f);
			ballValue = 15f;
			break;
		}
	}
}
