/*
 * Toggles the attached Animator's "hidden" bool, inverting the requested active state.
 */
using UnityEngine;

public class SettingManager : SingletonOneScene<SettingManager>
{
    protected Animator myAnimator;

    void Start()
    {
        // Cached here, so SetActiveSetting must not run before Start.
        myAnimator = GetComponent<Animator>();
    }

    void Update()
    {
    }

    public void SetActiveSetting(bool _isActive)
    {
        myAnimator.SetBool("hidden", !_isActive);
    }
}
