using UnityEngine;

/// <summary>
/// The terms and policy prompt that PopupManager shows until it is agreed to.
/// </summary>
public class TermsAndPolicy : MonoBehaviour
{
    public void Agree()
    {
        PlayerPrefs.SetInt("AgreePolicy", 1);
        Destroy(gameObject);
    }
}
