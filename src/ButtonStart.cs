/*
 * Loads the game scene by name when StartPressed is called.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class ButtonStart : MonoBehaviour
{
    public void StartPressed()
    {
        SceneManager.LoadScene("LD46GameScene");
    }
}
