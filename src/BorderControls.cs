/*
 * Holds the four border colliders that the scene assigns and other code reads.
 */
using UnityEngine;

public class BorderControls : SingletonOneScene<BorderControls>
{
    public Collider2D L_Border;
    public Collider2D R_Border;
    public Collider2D B_Border;
    public Collider2D Dead_Border;
}
