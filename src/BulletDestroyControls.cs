using UnityEngine;

public class BulletDestroyControls : MonoBehaviour {

    public GameObject DamageEff;
    public float timeDestroy = 2f;

    protected BulletControls bulletControls;
    protected float bulletDamage;

    // Use this for initialization
    void Start () {
        bulletControls = GetComponent<BulletControls>();
    }
	
	// Update is called once per frame
	void Update () {
        bulletDamage = bulletControls.damage;
    }

    //Next Time A bullet is enabled, dactivate it after x seconds
    void OnEnable()
    {
        // The string must match the private Destroy method's name. Renaming that method silently
        // stops the timed deactivation.
        Invoke("Destroy", timeDestroy);
        SingletonOneScene<MOSoundManager>.Instance.PlayShoot();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        BallHealth ballHealth = other.GetComponent<BallHealth>();
        // Deactivating here fires OnDisable, which cancels the pending timer, but the rest of this
        // method still runs.
        Destroy();
        if(ballHealth != null)
        {
            ballHealth.TakeDamage(bulletDamage);
            //Add score
            BallDestroy.highScore += (int)bulletDamage;
            SingletonOneScene<ProcessManager>.Instance.AddScore();
        }
        // The effect spawns on any trigger contact, ball or not.
        GameObject damageEff = Instantiate(DamageEff, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
        damageEff.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// We must cancel the invocation of the bullet if the bullet gets explodes inmediately in other object
    /// </summary>
    void OnDisable()
    {
        CancelInvoke("Destroy");
    }

    /// <summary>
    /// Function to deactivate the Bullet after timeDestroy seconds
    /// </summary>
    void Destroy()
    {
        gameObject.SetActive(false);
    }
}
