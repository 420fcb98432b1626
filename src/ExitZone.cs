/*
 * Tracks whether an object tagged "Tank" is inside this trigger, switching the scene's GameState
 * warp on when it enters and off when it leaves.
 */
using UnityEngine;

public class ExitZone : MonoBehaviour
{
    public bool inZone;
    private GameState gameState;
    // Start is called before the first frame update
    void Start()
    {
        gameState = FindObjectOfType(typeof(GameState)) as GameState;
    }

    void OnTriggerEnter(Collider obj)
    {
        if(obj.tag == "Tank")
        {
            Debug.Log("Warp zone hit!");
            gameState.SetWarpActive();
            // Each entry also notifies the first DialogueTrigger found in the scene.
            FindObjectOfType<DialogueTrigger>().ExitAreaReached();
            inZone = true;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if(collider.tag == "Tank")
        {
            gameState.SetWarpInActive();
            inZone = false;
        }
    }
}
