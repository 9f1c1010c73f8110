/*
 * Drives the attached Animator's "hidden" bool and keeps the last requested state readable through
 * IsHidden.
 */
using UnityEngine;

public class UpgradeManager : SingletonOneScene<UpgradeManager>
{
    protected Animator myAnimator;
    protected bool _isHidden;

    public bool IsHidden {
        get {
            return _isHidden;
        }
    }

    void Start()
    {
        myAnimator = GetComponent<Animator>();
    }

    public void SetActiveUpgrade(bool isActive)
    {
        // Set before animating, so IsHidden reflects the request at once.
        _isHidden = !isActive;
        myAnimator.SetBool("hidden", _isHidden);
    }

}
