/*
 * Data holder for a bullet's rigidbody, speed and damage; it has no behaviour.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Rigidbody rigidbody;
    public float speed;
    public int damage;
}
