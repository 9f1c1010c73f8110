/*
 * Checks the settings panel, the sound and vibration switches, and offline earnings, reading the
 * Play log, the shown text and the coin total.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DeviceTests
{
    [Fact]
    public void SettingsSlideOpenAndShutAndTurnSoundAndVibrationOff()
    {
        var play = new Play();
        Transform panel = SingletonOneScene<SettingPopup>.Instance.settingPopup.transform;
        play.Run("frames 30; tap SettingPopup.OpenSetting; frames 20");
        // Opening slides the panel down to y -300, and a second tap slides it back to y 200.
        Assert.Equal(new Vector3(65, -300, 0), panel.localPosition);
        play.Run("frames 15; tap SettingPopup.OpenSetting; frames 20");
        Assert.Equal(new Vector3(65, 200, 0), panel.localPosition);

        play.Run("tap PopupManager.StartGame; frames 100");
        play.Balls[0].TakeDamage(play.Balls[0].BallCurrentHeath);
        play.Run("frames 1");
        Assert.Contains("Handheld: Vibrate", play.Log.ToString());
        play.Run("tap SettingPopup.ChangeSoundSetting; tap SettingPopup.ChangeVibarationSetting");
        Assert.False(SingletonOneScene<MOSoundManager>.Instance.musicSource.isPlaying);
        Assert.Contains("SoundButton [sound-off]\nVibrationButton [vibration-off]", play.Run("show"));
        // With both switches off, the counts of PlayOneShot and Vibrate log lines must not grow
        // through a kill, a shot and a hit.
        int sounds = Regex.Matches(play.Log.ToString(), "PlayOneShot").Count;
        int vibrations = Regex.Matches(play.Log.ToString(), "Vibrate").Count;
        play.Balls[0].TakeDamage(play.Balls[0].BallCurrentHeath);
        play.Run("fire; frames 1; hit; frames 1");
        Assert.Equal(sounds, Regex.Matches(play.Log.ToString(), "PlayOneShot").Count);
        Assert.Equal(vibrations, Regex.Matches(play.Log.ToString(), "Vibrate").Count);
    }

    [Theory]
    [InlineData(150, "7.5K", 7500)]
    [InlineData(25 * 60, "72.0K", 72000)]
    [InlineData(4, null, 0)]
    public void OfflineEarningsPayWholeHoursAndMinutesOnce(int minutesAway, string shown, int paid)
    {
        var play = new Play();
        play.Run("focus off");
        PlayerPrefs.SetString("OfflineTime", DateTime.Now.AddMinutes(-minutesAway).ToBinary().ToString());
        // The extra focus changes must neither show nor pay the absence twice.
        string show = play.Run("focus on; focus off; focus on; show");
        Assert.Equal(shown != null, show.Contains("OfflineCoin: " + shown + "\n"));
        play.Run("focus off");
        PlayerPrefs.SetString("OfflineTime", DateTime.Now.AddMinutes(-10).ToBinary().ToString());
        play.Run("focus on; tap OfflineCoinManager.AddCoinToTotal; tap OfflineCoinManager.AddCoinToTotal");
        // Two taps pay the ten minutes only once, so the total is the earlier amount plus 500; for
        // the 150-minute row that is 8000.
        Assert.Equal(paid + 500, SingletonOneScene<CoinManager>.Instance.CoinAmount);
    }
}
