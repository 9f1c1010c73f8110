/*
 * Checks the waiting screen's text after a restart with a saved best score and coins, and checks
 * that the terms stay hidden once agreed, even across a restart.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void WaitingScreenShowsLevelsScoreAndMoneyAndTheTermsUntilAgreed()
    {
        var play = new Play();
        PlayerPrefs.SetInt("HightScore", 42);
        PlayerPrefs.SetInt("CoinAmount", 7500);
        play.Restart();
        string show = play.Run("show");
        Assert.StartsWith("popup WaitingGame\n", show);
        Assert.Contains("\nCurrentLevel: 1\nNextLevel: 2\nBestScore: Best score:42\n", show);
        // 7500 coins shows as 7.5K.
        Assert.Contains("\nMoney: 7.5K\n", show);
        Assert.Contains("TermsText", show);

        play.Run("tap TermsAndPolicy.Agree; frames 1");
        Assert.DoesNotContain("TermsText", play.Run("show"));
        play.Restart();
        Assert.DoesNotContain("TermsText", play.Run("show"));
    }
}
