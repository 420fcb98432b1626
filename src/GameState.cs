/*
 * Keeps the level number in a static field. On a warp it adds one to that number, moves the tank
 * and top camera to the new level's points, enables the new level's objects and disables the old
 * ones, and tells DialogueTrigger the level has started. A warp happens only after SetWarpActive,
 * and otherwise the input field shows a warp error.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameState : MonoBehaviour
{
    public GameObject[] levelSpawners;
    public GameObject[] topCamLocations;
    public GameObject tank;
    public GameObject topCam;
    public GameObject win;
    public GameObject inputField;
    public GameObject level1;
    public GameObject level2;
    public GameObject level3;
    public GameObject level4;
    


    private DialogueTrigger dTrig;

    /// <summary>
    /// Because it is static, the value is shared and lasts across scene loads, which is why Reset
    /// and RestartScene set it back to 1.
    /// </summary>
    public static int currentLevel = 1;

    /// <summary>
    /// SetWarpActive sets it, SetWarpInActive clears it, and NextLevel reads it.
    /// </summary>
    private bool warpActive;

    // Start is called before the first frame update
    void Start()
    {
        dTrig = FindObjectOfType(typeof(DialogueTrigger)) as DialogueTrigger;
    }

    public void NextLevel()
    {
        // AND CHECK THE CURRENT LEVEL
        // SPAWN PLAYER IN DIFFERENT PLACE IF SO
        if(warpActive)
        {
            // The number goes up before the checks. For example, a warp from level 1 makes it 2
            // and uses index 0 of the spawner and camera arrays, so the index is the level minus
            // 2.
            currentLevel++;

            if(currentLevel == 2)
            {
                level2.SetActive(true);
                topCam.transform.position = topCamLocations[0].transform.position;
                tank.transform.position = levelSpawners[0].transform.position;
                tank.transform.rotation = levelSpawners[0].transform.rotation;
                dTrig.Level2Started();
                level1.SetActive(false);
            }

            else if(currentLevel == 3)
            {
                level3.SetActive(true);
                topCam.transform.position = topCamLocations[1].transform.position;
                tank.transform.position = levelSpawners[1].transform.position;
                tank.transform.rotation = levelSpawners[1].transform.rotation;
                dTrig.Level3Started();
                level2.SetActive(false);
            }
            else if(currentLevel == 4)
            {
                // Level four turns level one's objects back on and shows the win object, then sets
                // the number to 1. So a further warp repeats the level-two setup.
                level4.SetActive(true);
                level1.SetActive(true);
                topCam.transform.position = topCamLocations[2].transform.position;
                tank.transform.position = levelSpawners[2].transform.position;
                tank.transform.rotation = levelSpawners[2].transform.rotation;
                win.SetActive(true);
                dTrig.Level4Started();
                currentLevel = 1;
                level3.SetActive(false);
            }
        }
        else
        {
            // COULD NOT WARP, SOMEHOW DIDNT MAKE IT TO THE WARP ZONE
            // SHOW A WARNING AND A MESSAGE 
            inputField.GetComponent<TextInputControl>().WarpError();
        }
    }

    public void Reset()
    {
        currentLevel = 1;
    }

    public void SetWarpActive()
    {
        warpActive = true;
    }

    public void SetWarpInActive()
    {
        warpActive = false;
    }

    public void RestartScene()
    {
        currentLevel = 1;
        // Loads the scene by build index 1, not by name.
        SceneManager.LoadScene(1);
    }

    public int GetLevel()
    {
        return currentLevel;
    }
}
