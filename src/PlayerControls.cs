using UnityEngine;

/// <summary>
/// On the Player: a ball that reaches it during play offers the second chance.
/// </summary>
public class PlayerControls : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (SingletonOneScene<PopupManager>.Instance.PopupCurrentType == PopupManager.PopupType.InGame && other.collider.GetComponent<BallHealth>() != null)
        {
            SingletonOneScene<PopupManager>.Instance.SecondChange();
        }
    }
}
