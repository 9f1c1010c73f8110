using UnityEngine;

/// <summary>
/// The level to play, the balls destroyed so far and the best score, kept in PlayerPrefs.
/// </summary>
public class LevelIndex : Singleton<LevelIndex>
{
    public int currentLevel;
    public int totalDestroyedBall;
    public int hightScore;

    void Awake()
    {
        currentLevel = PlayerPrefs.GetInt("CurrentLevel");
        totalDestroyedBall = PlayerPrefs.GetInt("TotalDestroyedBall");
        hightScore = PlayerPrefs.GetInt("HightScore");
    }

    /// <summary>
    /// The best score only rises.
    /// </summary>
    public void UpdateLevelData(int level, int destroyedBall, int score)
    {
        currentLevel = level;
        totalDestroyedBall = destroyedBall;
        if (score > hightScore)
        {
            hightScore = score;
        }
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        PlayerPrefs.SetInt("TotalDestroyedBall", totalDestroyedBall);
        PlayerPrefs.SetInt("HightScore", hightScore);
    }
}
