/*
 * Manages the balls parented under this object. Each frame it looks for a child whose health has
 * reached zero, splits it into two smaller balls that share its health, spawns coins and an
 * effect, and destroys it. When no children remain and spawning has ended, it wins the level,
 * saves progress through LevelIndex and unlocks backgrounds whose level or high-score threshold
 * has been reached. While the Transfer popup is showing, it clears every child instead.
 */
using UnityEngine;

public class BallDestroy : MonoBehaviour
{
	/// <summary>
	/// Static, so every BallDestroy shares it. It is passed to UpdateLevelData and compared with
	/// the high-score thresholds.
	/// </summary>
	public static int highScore;

	public GameObject BallPrefabs;

	public Transform CoinContain;

	/// <summary>
	/// Until this is true, an empty parent does not count as a win.
	/// </summary>
	public bool _isEndSpawn;

	protected Sprite spriteDisplay;

	private int ballBlasted;

	private int scoreLevel;

	[Header("Effect")]
	public GameObject[] DeathEffs = new GameObject[4];

	[Header("Bouns")]
	public GameObject[] CoinBounes = new GameObject[5];

	private void Start()
	{
	}

	private void Update()
	{
		if (SingletonOneScene<PopupManager>.Instance.PopupCurrentType == PopupManager.PopupType.Transfer)
		{
			// Object.Destroy takes effect at the end of the frame, so childCount stays fixed
			// during this loop and every child is reached.
			for (int i = 0; i < transform.childCount; i++)
			{
				Object.Destroy(transform.GetChild(i).gameObject);
			}
		}
	}

	private void LateUpdate()
	{
		// Also runs outside InGame while SecondGameManager.IsDestroy is set, so balls that
		// BallHealth kills by proximity are still split and removed.
		if (SingletonOneScene<PopupManager>.Instance.PopupCurrentType != PopupManager.PopupType.InGame && !SingletonOneScene<SecondGameManager>.Instance.IsDestroy)
		{
			return;
		}
		BallDestroyManager();
		// Because Destroy is deferred, the last ball removed this frame still counts as a child,
		// and the win is detected on a later frame.
		if (transform.childCount != 0 || !_isEndSpawn)
		{
			return;
		}
		SingletonOneScene<PopupManager>.Instance.WinGame();
		SingletonOneScene<MOSoundManager>.Instance.PlaySoundWinGame();
		// The level is incremented before saving, so UpdateLevelData receives the new value.
		Singleton<LevelIndex>.PublicInstance.currentLevel++;
		Singleton<LevelIndex>.PublicInstance.UpdateLevelData(Singleton<LevelIndex>.PublicInstance.currentLevel, Singleton<LevelIndex>.PublicInstance.totalDestroyedBall, highScore);
		// Only the highest level threshold reached unlocks a background. With thresholds 5, 10 and
		// 20 at indexes 1 to 3 and a level of 12, only UnlockBG(2) runs, and index 0 is never
		// checked.
		if (Singleton<LevelIndex>.PublicInstance.currentLevel >= Singleton<AppConfig>.PublicInstance.listRequirementNum[3])
		{
			SingletonOneScene<ControlUI>.Instance.UnlockBG(3);
		}
		else if (Singleton<LevelIndex>.PublicInstance.currentLevel >= Singleton<AppConfig>.PublicInstance.listRequirementNum[2])
		{
			SingletonOneScene<ControlUI>.Instance.UnlockBG(2);
		}
		else if (Singleton<LevelIndex>.PublicInstance.currentLevel >= Singleton<AppConfig>.PublicInstance.listRequirementNum[1])
		{
			SingletonOneScene<ControlUI>.Instance.UnlockBG(1);
		}
		// This high-score chain is independent of the level chain, so one win can unlock a
		// background from each.
		if (highScore >= Singleton<AppConfig>.PublicInstance.listRequirementNum[5])
		{
			SingletonOneScene<ControlUI>.Instance.UnlockBG(5);
		}
		else if (highScore >= Singleton<AppConfig>.PublicInstance.listRequirementNum[4])
		{
			SingletonOneScene<ControlUI>.Instance.UnlockBG(4);
		}
	}

	/// <summary>
	/// Because of the break, at most one dead ball is handled per call, and any other dead balls
	/// wait for later frames.
	/// </summary>
	private void BallDestroyManager()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			// Every child is expected to carry BallHealth, BallSize and BallJumpScript components.
			if (transform.GetChild(i).GetComponent<BallHealth>().BallCurrentHeath <= 0)
			{
				BallSize.BallSizeType ballSizeType = transform.GetChild(i).GetComponent<BallSize>().ballSize;
				float ballMaxHeath = transform.GetChild(i).GetComponent<BallHealth>().ballMaxHeath;
				// The sprite is kept in a field so that InstanceBall can give both children the
				// parent's look.
				spriteDisplay = transform.GetChild(i).GetComponent<BallHealth>().displayBall;
				InstanceBounes(transform.GetChild(i).position);
				BallDied(ballMaxHeath, ballSizeType, transform.GetChild(i).position, i);
				SingletonOneScene<ProcessManager>.Instance.AddProcess();
				// Vibration only happens when the stored Vibrate value is exactly 1, and a missing
				// key reads as 0.
				if (PlayerPrefs.GetInt("Vibrate").Equals(1))
				{
					Handheld.Vibrate();
				}
				Object.Destroy(transform.GetChild(i).gameObject);
				break;
			}
		}
	}

	private void BallDied(float ballHealth, BallSize.BallSizeType ballSize, Vector3 diedPosition, int index)
	{
		// firstHealth is half the health rounded up. A health of 7 gives children of 4 and 3, and
		// 8 gives 4 and 4. A health of 1 gives 1 and 0, and the 0-health child is removed on a
		// later pass.
		int firstHealth = (int)ballHealth % 2 != 0 ? (int)ballHealth / 2 + 1 : (int)ballHealth / 2;
		SingletonOneScene<MOSoundManager>.Instance.PlayExplosion();
		switch (ballSize)
		{
		case BallSize.BallSizeType.S1:
			// The effect index runs opposite to size: S1 uses DeathEffs[3] and S4 uses
			// DeathEffs[0].
			PlayEff(DeathEffs[3], diedPosition);
			break;
		case BallSize.BallSizeType.S2:
			// The first child gets ballFacing true and the second false, so they start moving in
			// opposite directions.
			InstanceBall(diedPosition, BallSize.BallSizeType.S1, firstHealth, true);
			InstanceBall(diedPosition, BallSize.BallSizeType.S1, ballHealth - firstHealth, false);
			PlayEff(DeathEffs[2], diedPosition);
			break;
		case BallSize.BallSizeType.S3:
			InstanceBall(diedPosition, BallSize.BallSizeType.S2, firstHealth, true);
			InstanceBall(diedPosition, BallSize.BallSizeType.S2, ballHealth - firstHealth, false);
			PlayEff(DeathEffs[1], diedPosition);
			break;
		case BallSize.BallSizeType.S4:
			InstanceBall(diedPosition, BallSize.BallSizeType.S3, firstHealth, true);
			InstanceBall(diedPosition, BallSize.BallSizeType.S3, ballHealth - firstHealth, false);
			PlayEff(DeathEffs[0], diedPosition);
			break;
		}
		// Counted once for each dead ball, S1 balls included.
		Singleton<LevelIndex>.PublicInstance.totalDestroyedBall++;
	}

	private void InstanceBall(Vector3 position, BallSize.BallSizeType ballSize, float ballHealth, bool ballFacing)
	{
		// Children are parented here so BallDestroyManager scans them and they count toward the
		// win check.
		GameObject ball = Object.Instantiate(BallPrefabs, position, Quaternion.identity, transform);
		ball.GetComponent<BallSize>().ballSize = ballSize;
		// Only the maximum health is set, and BallHealth copies it into current health in its own
		// Start.
		ball.GetComponent<BallHealth>().ballMaxHeath = (int)ballHealth;
		ball.GetComponent<BallJumpScript>()._leftStart = ballFacing;
		ball.GetComponent<BallHealth>().displayBall = spriteDisplay;
	}

	private void PlayEff(GameObject gameEff, Vector3 postionEff)
	{
		// Z is forced to 0 so the effect sits on the 2D plane.
		Object.Instantiate(gameEff, new Vector3(postionEff.x, postionEff.y, 0f), Quaternion.identity).GetComponent<ParticleSystem>().Play();
	}

	private void InstanceBounes(Vector3 pos)
	{
		// The integer Random.Range excludes its upper bound, so 0, 1 or 2 coins spawn with equal
		// chance.
		int coinCount = Random.Range(0, 3);
		if (coinCount <= 0)
		{
			return;
		}
		for (int i = 0; i < coinCount; i++)
		{
			// The roll picks a prefab. Above 0.9 (about 10%) picks index 4, 0.75 to 0.9 picks
			// index 3, 0.6 to 0.75 picks index 2 and 0.45 to 0.6 picks index 1 (15% each), and the
			// remaining 45% picks index 0.
			float value = Random.value;
			if (value > 0.9)
			{
				Object.Instantiate(CoinBounes[4], new Vector3(pos.x, pos.y, 0f), Quaternion.identity, CoinContain);
			}
			else if (value > 0.75)
			{
				Object.Instantiate(CoinBounes[3], new Vector3(pos.x, pos.y, 0f), Quaternion.identity, CoinContain);
			}
			else if (value > 0.6)
			{
				Object.Instantiate(CoinBounes[2], new Vector3(pos.x, pos.y, 0f), Quaternion.identity, CoinContain);
			}
			else if (value > 0.45)
			{
				Object.Instantiate(CoinBounes[1], new Vector3(pos.x, pos.y, 0f), Quaternion.identity, CoinContain);
			}
			else
			{
				Object.Instantiate(CoinBounes[0], new Vector3(pos.x, pos.y, 0f), Quaternion.identity, CoinContain);
			}
		}
	}
}
