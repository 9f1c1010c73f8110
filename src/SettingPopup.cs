/*
 * Drives a settings panel that slides in and out and toggles sound and vibration, storing each
 * choice in PlayerPrefs as 1 or 0. OnEnable sets any missing flag to 1 before Start reads the
 * flags to pick the button sprites. Start also resets "OpenSetting" to 0, so the panel counts as
 * closed. Each handler flips its flag, swaps the sprite and logs an event, ignoring taps that come
 * too soon after the last accepted one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingPopup : SingletonOneScene<SettingPopup> {

    public GameObject settingPopup;
    public GameObject soundBtn, vibrationBtn;
    public Sprite soundOn, soundOff;
    public Sprite vibrationOn, vibrationOff;
    #region Unity Methods
    /// <summary>
    /// Time of the last accepted open or close; taps within 0.5 s of it do nothing.
    /// </summary>
    private float checkTime;
    /// <summary>
    /// Kept apart so sound and vibration each have their own 0.3 s wait.
    /// </summary>
    private float timeChangeSound, timeChangeVibration;

    void OnEnable() {
        if (!PlayerPrefs.HasKey("SoundOn")) {
            PlayerPrefs.SetInt("SoundOn", 1);
        }
        if (!PlayerPrefs.HasKey("Vibrate")) {
            PlayerPrefs.SetInt("Vibrate", 1);
        }
    }

    void Start() {
        // Starting from Time.time means taps in the first 0.5 s after Start are ignored.
        checkTime = Time.time;
        timeChangeSound = Time.time;
        timeChangeVibration = Time.time;
        PlayerPrefs.SetInt("OpenSetting", 0);
        if (PlayerPrefs.GetInt("SoundOn").Equals(1)) {
            soundBtn.GetComponent<Image>().sprite = soundOn;
        } else {
            soundBtn.GetComponent<Image>().sprite = soundOff;
        }
        if (PlayerPrefs.GetInt("Vibrate").Equals(1)) {
            vibrationBtn.GetComponent<Image>().sprite = vibrationOn;
        } else {
            vibrationBtn.GetComponent<Image>().sprite = vibrationOff;
        }
    }
    #endregion

    #region Public Methods
    public void OpenSetting() {
        // Open state lives in PlayerPrefs, not a field. A tap at 1.0 s is taken; one at 1.3 s is
        // 0.3 s later and is dropped.
        if(PlayerPrefs.GetInt("OpenSetting").Equals(0) && (Time.time - checkTime) > 0.5f) {
            checkTime = Time.time;
            // The tween lasts 0.3 s, shorter than the 0.5 s wait, so accepted moves never overlap.
            settingPopup.transform.DOLocalMove(new Vector3(65, -300, 0), 0.3f);
            PlayerPrefs.SetInt("OpenSetting", 1);
        }
        else if (PlayerPrefs.GetInt("OpenSetting").Equals(1) && (Time.time - checkTime) > 0.5f) {
            checkTime = Time.time;
            settingPopup.transform.DOLocalMove(new Vector3(65, 200, 0), 0.3f);
            PlayerPrefs.SetInt("OpenSetting", 0);
        }
        // The click sound plays even when the tap was dropped.
        SingletonOneScene<MOSoundManager>.Instance.PlaySoundClick();
    }

    public void ChangeSoundSetting() {
        if (PlayerPrefs.GetInt("SoundOn").Equals(1) && (Time.time - timeChangeSound) > 0.3f) {
            timeChangeSound = Time.time;
            soundBtn.GetComponent<Image>().sprite = soundOff;
            // The sprite and the stored flag change together, so Start shows the same state next
            // time.
            PlayerPrefs.SetInt("SoundOn", 0);
            SingletonOneScene<MOSoundManager>.Instance.StopBGMusic();
            MOStatistic.CustomEvent("User turn Sound OFF");
        }
        else if(PlayerPrefs.GetInt("SoundOn").Equals(0) && (Time.time - timeChangeSound) > 0.3f) {
            timeChangeSound = Time.time;
            soundBtn.GetComponent<Image>().sprite = soundOn;
            PlayerPrefs.SetInt("SoundOn", 1);
            SingletonOneScene<MOSoundManager>.Instance.PlayBGMusic();
            MOStatistic.CustomEvent("User turn Sound ON");
        }
    }

    public void ChangeVibarationSetting() {
        if (PlayerPrefs.GetInt("Vibrate").Equals(1) && (Time.time - timeChangeVibration) > 0.3f) {
            timeChangeVibration = Time.time;
            vibrationBtn.GetComponent<Image>().sprite = vibrationOff;
            // Only the flag and sprite change here; this class makes no vibration call.
            PlayerPrefs.SetInt("Vibrate", 0);
            MOStatistic.CustomEvent("User turn Vibrate OFF");            
        }
        else if (PlayerPrefs.GetInt("Vibrate").Equals(0) && (Time.time - timeChangeVibration) > 0.3f) {
            timeChangeVibration = Time.time;
            vibrationBtn.GetComponent<Image>().sprite = vibrationOn;
            PlayerPrefs.SetInt("Vibrate", 1);
            MOStatistic.CustomEvent("User turn Vibrate ON");
        }
    }

    #endregion
}
