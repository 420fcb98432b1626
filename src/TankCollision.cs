using UnityEngine;

public class TankCollision : MonoBehaviour
{
    private DialogueTrigger dTrigger;

    // Start is called before the first frame update
    void Start()
    {
        dTrigger = FindObjectOfType(typeof(DialogueTrigger)) as DialogueTrigger;
    }

    // TRIGGERS LIKE THE WARP ZONE DONT COME HERE, ONLY REAL HITS
    private void OnCollisionEnter(Collision collision)
    {
        dTrigger.PlayerDied();
    }
}
