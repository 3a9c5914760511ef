/*
 * A Bullet that each frame eases its rigidbody velocity toward speed along its facing, then checks
 * a sphere on castLayers for overlaps. The sphere radius is the check collider's radius times its
 * local Y scale. On any overlap it damages at most one enemy and destroys itself.
 */
using UnityEngine;

public class SimpleBullet : Bullet
{
    [Header("CastData")]
    public LayerMask castLayers;
    public SphereCollider checkSphereCollider;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        UpdateFly();
        UpdateCast();
    }

    void UpdateFly()
    {
        // At 60 fps 5 times deltaTime is about 0.083, so roughly 8% of the gap to the target
        // velocity closes per frame.
        rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, speed * transform.forward, 5f * Time.deltaTime);
    }

    void UpdateCast()
    {
        // Holds at most 8 hits and any extra overlaps are dropped; unused slots stay null, which
        // ends the loop.
        Collider[] colliders = new Collider[8];

        int hitCount = Physics.OverlapSphereNonAlloc(checkSphereCollider.transform.position, checkSphereCollider.radius * checkSphereCollider.transform.localScale.y, colliders, castLayers);

        if (colliders != null && hitCount > 0)
        {
            foreach (var collider in colliders)
            {
                EnemieHealth enemy = collider ? collider.GetComponent<EnemieHealth>() : null;

                // Zero health still counts, so an enemy at exactly 0 takes damage again.
                if (enemy != null && enemy.currentHealth >= 0)
                {
                    enemy.GetDamage(damage);
                    break;
                }
                else if (!collider)
                {
                    break;
                }
            }

            // Reached for any overlap on castLayers, whether or not an enemy was damaged.
            Destroy(gameObject);

            return;
        }
    }
}
