using UnityEngine;

public class UpgradeManager : SingletonOneScene<UpgradeManager>
{
    protected Animator myAnimator;
    protected bool _isActive;

    public bool IsHidden {
        get {
            return _isActive;
        }
    }

    void Start()
    {
        // Cached once in Start; setting visibility before Start runs would find no animator.
        myAnimator = GetComponent<Animator>();
    }

    public void SetActiveUpgrade(bool isActive)
    {
        _isActive = !isActive;
        myAnimator.SetBool("hidden", _isActive);
    }

}
