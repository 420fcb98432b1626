/*
 * Destroys its object when RemoveObj is called, first spawning the optional addOnDeath prefab at
 * the same position.
 */
using UnityEngine;

public class SimpleRemove : MonoBehaviour
{
    public GameObject addOnDeath;

    public void RemoveObj()
    {

        if(addOnDeath)
        {
            Instantiate(addOnDeath, transform.position, Quaternion.identity);
        }

        Destroy(gameObject);
    }
}
