/*
 * Replaces the object with an optional debris prefab when a collider tagged Projectile hits it,
 * and ignores other collisions.
 */
using UnityEngine;

public class ShatterOnHit : MonoBehaviour
{
    public GameObject debrisObj;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Projectile")
        {
            if (debrisObj)
            {
                Instantiate(debrisObj, transform.position, Quaternion.identity);
            }

            Destroy(gameObject);
        }
    }
}
