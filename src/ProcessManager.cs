/*
 * Shows level progress on sliders and percent texts and keeps the level, next-level and score
 * labels current. SpawnBallControls adds each planned ball's weight to maxBallToShoot, and
 * AddProcess divides the shots recorded so far by it. Label updates are deferred: ActiveCheckScore
 * and AddScore only set flags that the next Update acts on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProcessManager : SingletonOneScene<ProcessManager> 
{
    public Text[] currentLvTexts;
    public Text[] nextLvTexts;
    public Slider[] processSliders;
    public Text[] ScoreTexts;
    public Text[] completePercentTexts;
    public Text hightScoreText;

    [HideInInspector]
    public int maxBallToShoot;
    protected int currentLvData;
    protected float ballShooted;
    protected float processPercent;
    protected bool _isCheckLevel = true;
    protected bool _isCheckScore = true;

    public int PercentProcess
    {
        get
        {
            // For example, processPercent 0.456 gives 45, since the cast truncates.
            return (int)(processPercent * 100);
        }            
    }

    // Update is called once per frame
    void Update()
    {
        // Runs on every frame of Transfer, as the label block below sets _isCheckLevel back to false.
        // It clears progress so the next level's spawn can add to maxBallToShoot starting from zero.
        if (!_isCheckLevel && SingletonOneScene<PopupManager>.Instance.PopupCurrentType == PopupManager.PopupType.Transfer)
        {
            ballShooted = 0;
            maxBallToShoot = 0;
            processPercent = 0;
            SetCompleteText();
            _isCheckLevel = true;
            _isCheckScore = true;
            foreach (Slider item in processSliders)
            {
                item.value = 0;
            }
        }

        if (_isCheckLevel)
        {
            // The level is read from LevelIndex on each refresh, so the labels follow any change
            // made before the flag was set.
            currentLvData = Singleton<LevelIndex>.PublicInstance.currentLevel;

            foreach (Text item in currentLvTexts)
            {
                item.text = string.Empty + currentLvData;
            }

            foreach (Text item in nextLvTexts)
            {
                item.text = string.Empty + (currentLvData + 1);
            }

            // The best score comes from LevelIndex.hightScore, while ScoreTexts show
            // BallDestroy.highScore.
            hightScoreText.text = "Best score:" + Singleton<LevelIndex>.PublicInstance.hightScore;
            _isCheckLevel = false;
        }

        if(_isCheckScore)
        {
            SetScoreText();
            _isCheckScore = false;
        }


    }

    public void ActiveCheckScore()
    {
        _isCheckLevel = true;
    }

    public void AddProcess()
    {
        ballShooted = ballShooted + 1;
        // ballShooted is a float, so this divides in floating point: with maxBallToShoot 11, three
        // shots give about 0.27 and show 27% Complete.
        processPercent = ballShooted / maxBallToShoot;

        SetCompleteText();

        foreach (Slider item in processSliders)
        {
            item.value = processPercent;
        }
    }

    public void AddProcess(float value)
    {
        // Works like the parameterless AddProcess but with a caller-chosen amount, so fractional
        // credit is possible.
        ballShooted = ballShooted + value;
        processPercent = ballShooted / maxBallToShoot;

        SetCompleteText();

        foreach (Slider item in processSliders)
        {
            item.value = processPercent;
        }
    }

    void SetCompleteText()
    {
        // The tolerance lets sums of fractional AddProcess amounts that end just under 1 still
        // read as complete.
        if(processPercent > 0.999999)
        {
            foreach (Text item in completePercentTexts)
            {
                item.text = "Level " + currentLvData + " Complete";
            }
        }
        else
        {
            foreach (Text item in completePercentTexts)
            {
                item.text = (int)(processPercent * 100) + "% Complete";
            }
        }

    }

    public void AddScore()
    {
        _isCheckScore = true;
    }

    void SetScoreText()
    {
        foreach (Text item in ScoreTexts)
        {
            item.text = string.Empty + BallDestroy.highScore;
        }
    }

}
