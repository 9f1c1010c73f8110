using UnityEngine;

/// <summary>
/// After a second chance, clears the balls near the Player for timeToDestroyBall seconds, then
/// resumes play.
/// </summary>
public class SecondGameManager : SingletonOneScene<SecondGameManager>
{
    public float DistanceToDestroyBall = 2f;
    public float timeToDestroyBall = 1f;
    protected bool isDestroy;

    public bool IsDestroy
    {
        get
        {
            return isDestroy;
        }
    }

    public void ActiveDestroyBall()
    {
        isDestroy = true;
        Invoke("DeactiveDestroyBall", timeToDestroyBall);
    }

    void DeactiveDestroyBall()
    {
        isDestroy = false;
        SingletonOneScene<PopupManager>.Instance.StartGame();
    }
}
