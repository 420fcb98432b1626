/*
 * Moves the object forward along its own facing every frame and, on its first collision, spawns
 * the explosion prefab at its position and destroys itself.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public int speed = 20;
    private Vector3 newPos;
    public GameObject explosion;

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes speed units per second. For example, at speed 20 and 60 fps
        // each frame moves one third of a unit.
        newPos = transform.position + transform.forward * Time.deltaTime * speed;
        transform.position = newPos;
    }
    private void OnCollisionEnter(Collision collision)
    {
        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
