/*
 * Tracks a ball's hit points, shows them as text and tints the ball by health band. BallDestroy
 * watches BallCurrentHeath and removes the ball once it reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallHealth : MonoBehaviour
{
	public int ballMaxHeath;

	public Text ballHeathText;

	/// <summary>
	/// Health points per color step. With 20, a health of 45 falls in band 2, which is passed to
	/// ColorForHealth.
	/// </summary>
	public int healthForLevelColor = 20;

	[Header("Display")]
	public Sprite displayBall;

	protected int ballCurrentHeath;

	protected Image myImage;

	protected Animator myAnimator;

	protected bool _isCheckHealth = true;

	public int BallCurrentHeath => ballCurrentHeath;

	private void Start()
	{
		ballCurrentHeath = ballMaxHeath;
		myAnimator = GetComponent<Animator>();
		myImage = GetComponent<Image>();
		myImage.sprite = displayBall;
		CheckLevelHealth();
	}

	private void Update()
	{
		// TakeDamage sets _isCheckHealth, so the text refreshes once on the next Update rather
		// than on every frame.
		if (_isCheckHealth)
		{
			SetHealthText();
			_isCheckHealth = false;
		}
		// While IsDestroy is on, a ball closer than DistanceToDestroyBall to the object tagged
		// Player loses all its current health.
		if (SingletonOneScene<SecondGameManager>.Instance.IsDestroy && CheckDistanceToPlayer() < SingletonOneScene<SecondGameManager>.Instance.DistanceToDestroyBall)
		{
			TakeDamage(ballCurrentHeath);
		}
	}

	public void TakeDamage(float damage)
	{
		// The result is truncated to int. It is clamped at 0 only after the color update, so
		// callers always read 0 or more.
		ballCurrentHeath = (int)(ballCurrentHeath - damage);
		CheckLevelHealth();
		_isCheckHealth = true;
		// The damage flag stays set until NoDamage clears it.
		myAnimator.SetBool("damage", true);
		if (ballCurrentHeath <= 0)
		{
			ballCurrentHeath = 0;
		}
	}

	public void NoDamage()
	{
		myAnimator.SetBool("damage", false);
	}

	protected void SetHealthText()
	{
		ballHeathText.text = string.Empty + BallCurrentHeath;
	}

	protected float CheckDistanceToPlayer()
	{
		return Vector3.Distance(transform.localPosition, GameObject.FindWithTag("Player").transform.localPosition);
	}

	protected void CheckLevelHealth()
	{
		myImage.color = SingletonOneScene<BallSetting>.Instance.ColorForHealth(ballCurrentHeath / healthForLevelColor);
	}
}
