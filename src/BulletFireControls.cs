using UnityEngine;

public class BulletFireControls : MonoBehaviour {

    public Transform gunAttachment;
    public Sprite color;

    protected Animator myAnimator;

    // Use this for initialization
    void Start () {
        myAnimator = GetComponent<Animator>();
    }

    void Update()
    {
        if(SingletonOneScene<ObjectPooledControls>.Instance._numberPooledShow > 0)
        {
            // Speed scales with pool size: a total of 6 gives 6 / 2 / 1.5 = 2. While nothing is
            // shown, the last speed is kept.
            myAnimator.speed = (SingletonOneScene<ObjectPooledControls>.Instance.numberpooledTotal / 2f) / 1.5f;
        }
    }

    public void Fire()
    {
        GameObject bullet = SingletonOneScene<ObjectPooledControls>.Instance.GetPooledObject();
        // An exhausted pool gives null, so this shot is skipped.
        if(bullet == null)
        {
            return;
        }
        // We place the Gun object in the same position as the player
        bullet.transform.position = gunAttachment.transform.position;
        // We do the same this with the rotation
        bullet.transform.rotation = gunAttachment.transform.rotation;
        // We activate the bullet settins it position and rotation before start its life
        bullet.SetActive(true);
    }
}
