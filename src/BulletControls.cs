/*
 * Moves the bullet upward each frame by speed times the frame time.
 */
using UnityEngine;

public class BulletControls : MonoBehaviour
{
    public float damage = 1f;
    public float speed = 10f;

    void Update()
    {
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }
}
