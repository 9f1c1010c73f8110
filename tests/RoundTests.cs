/*
 * Plays whole rounds through Play scripts: splitting a ball, winning a level, resetting to the
 * next level, wall and border contacts, and the second-chance path to the end screen. The
 * assertions read ball health and size, popups, saved PlayerPrefs, the static highScore and the
 * shown text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void LevelPlayedToAWinSplitsBallsAndSavesTheNextLevel()
    {
        var play = new Play(2);
        play.Run("tap PopupManager.StartGame; frames 100");
        Assert.True(SingletonOneScene<UpgradeManager>.Instance.IsHidden);
        BallHealth[] balls = play.Balls;
        Assert.Equal(2, balls.Length);
        // Fresh balls start with between 1 and 9 health, and the big one must be larger than S1 so
        // that it can split.
        Assert.All(balls, b => Assert.InRange(b.BallCurrentHeath, 1, 9));
        BallHealth big = balls[0];
        BallSize.BallSizeType size = big.GetComponent<BallSize>().ballSize;
        Assert.NotEqual(BallSize.BallSizeType.S1, size);

        play.Run("fire; frames 1; hit");
        Assert.Equal(big.ballMaxHeath - 1, big.BallCurrentHeath);
        // One hit takes one health point and adds one to the static highScore.
        Assert.Equal(1, BallDestroy.highScore);
        while (big.BallCurrentHeath > 0)
        {
            play.Run("fire; frames 1; hit");
        }
        play.Run("frames 1");
        // Skip(1) drops the untouched ball, which is now first, leaving the two halves added after
        // it.
        BallHealth[] halves = play.Balls.Skip(1).ToArray();
        Assert.Equal(new[] { size - 1, size - 1 }, halves.Select(b => b.GetComponent<BallSize>().ballSize));
        // Max health is split with the odd point going to the first half: 7 gives 4 and 3.
        Assert.Equal(new[] { (big.ballMaxHeath + 1) / 2, big.ballMaxHeath / 2 }, halves.Select(b => b.ballMaxHeath));
        Assert.True(Object.FindObjectOfType<BallDestroy>().CoinContain.childCount > 0);
        Assert.Matches("Complete: [1-9][0-9]?% Complete", play.Run("show"));

        play.PlayOut();
        Assert.Equal(PopupManager.PopupType.WinGame, play.Popup);
        Assert.Contains("WinComplete: Level 1 Complete", play.Run("show"));
        // Winning saves level 2 and unlocks the first background.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockBG1"));
    }

    [Fact]
    public void ResetGameTransfersToTheNextLevelWithItsBackgroundGunAndANewPool()
    {
        var play = new Play();
        play.Run("tap PopupManager.StartGame; frames 100; touch dead; frames 1");
        Assert.Matches("Complete: [1-9][0-9]?% Complete", play.Run("show"));
        GameObject oldBullet = SingletonOneScene<ObjectPooledControls>.Instance.pooledObjectList[0];
        // The level, background unlock and gun are set directly, so the reset must show level 4,
        // background2 and the gun sprites numbered 1.
        Singleton<LevelIndex>.PublicInstance.currentLevel = 4;
        PlayerPrefs.SetInt("UnlockBG2", 1);
        PlayerPrefs.SetInt("CurrentGun", 1);

        play.Run("tap PopupManager.ResetGame; frames 1");
        Assert.Equal(PopupManager.PopupType.Transfer, play.Popup);
        Assert.Contains("Complete: 0% Complete\n", play.Run("show"));
        Assert.Empty(play.Balls);
        play.Run("frames 20");
        string show = play.Run("show");
        Assert.StartsWith("popup WaitingGame\n", show);
        Assert.Contains("\nCurrentLevel: 4\nNextLevel: 5\n", show);
        Assert.Contains("Background [background2]", show);
        Assert.Contains("GunBody [gun-body1]\nGunWheel [gun-wheel1]", show);
        // Destroyed objects compare equal to null, so the old bullet must be gone, replaced by a
        // new pool of five.
        Assert.True(oldBullet == null);
        Assert.Equal(5, SingletonOneScene<ObjectPooledControls>.Instance.pooledObjectList.Count);
    }

    [Fact]
    public void WallsAndFloorPushBallsTheDeadBorderTakesThemAndPopupsFreezeThem()
    {
        var play = new Play(2);
        play.Run("tap PopupManager.StartGame; frames 100");
        Rigidbody2D body = play.Balls[0].GetComponent<Rigidbody2D>();
        play.Run("touch left");
        // Each wall pushes the ball away from itself, and the floor keeps the sideways sign while
        // lifting the ball to at least 8.
        Assert.True(body.velocity.x > 0f);
        play.Run("touch right");
        Assert.True(body.velocity.x < 0f);
        play.Run("touch bottom");
        Assert.True(body.velocity.x < 0f && body.velocity.y >= 8f);
        play.Run("touch bottom");
        Assert.True(body.velocity.x < 0f && body.velocity.y >= 8f);

        play.Run("touch dead; frames 1");
        // The dead border destroys the ball, and the progress rises above 0%.
        Assert.True(body == null);
        Assert.Single(play.Balls);
        Assert.Matches("Complete: [1-9][0-9]?% Complete", play.Run("show"));
        Rigidbody2D other = play.Balls[0].GetComponent<Rigidbody2D>();
        play.Run("touch bottom; tap PopupManager.WaitingGame; frames 1");
        // Switching to the waiting popup after a floor bounce must stop the ball and make it
        // kinematic.
        Assert.Equal(0f, other.velocity.y);
        Assert.Equal(RigidbodyType2D.Kinematic, other.bodyType);
    }

    [Fact]
    public void BallOnThePlayerOffersASecondChanceThenEndsTheRound()
    {
        var play = new Play();
        play.Run("tap PopupManager.StartGame; frames 60; fire; frames 1; hit; fire; hit; touch player; frames 1");
        Assert.Equal(PopupManager.PopupType.SecondChange, play.Popup);
        Assert.DoesNotContain("SkipButton", play.Run("show"));
        // The skip button only appears after 125 frames of the second-chance popup, and 180 frames
        // more end the round.
        play.Run("frames 125");
        Assert.Contains("SkipButton [skip]", play.Run("show"));
        play.Run("frames 180");
        Assert.Equal(PopupManager.PopupType.EndGame, play.Popup);
        Assert.Contains("\nBonus: 2\n", play.Run("show"));
        // The end screen's bonus and the saved best score equal the two hits, and the level is not
        // advanced.
        Assert.Equal(2, PlayerPrefs.GetInt("HightScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));

        play.Run("tap PopupManager.ResetGame; frames 20");
        // Resetting clears the static highScore and the score label.
        Assert.Equal(0, BallDestroy.highScore);
        Assert.Equal("0", SingletonOneScene<ProcessManager>.Instance.ScoreTexts[0].text);
    }
}
