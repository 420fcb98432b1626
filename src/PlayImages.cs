/*
 * Shows a random sprite from the array on the attached Image every 0.2 seconds, never the same
 * index twice in a row. The coroutine is started at Start and loops until the object is disabled
 * or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class PlayImages : MonoBehaviour
{
    public Sprite[] sprites;
    private Image image;
    private int numBefore;

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
        StartCoroutine(FlickerImage());
    }

    private IEnumerator FlickerImage()
    {
        int randomNum = 0;

        for (; ; )
        {
            randomNum = Random.Range(0, sprites.Length);

            // numBefore starts at 0, so index 0 cannot be the first sprite picked.
            while (randomNum == numBefore)
            {
                randomNum = Random.Range(0, sprites.Length);
            }

            image.sprite = sprites[randomNum];
            numBefore = randomNum;
            yield return new WaitForSeconds(0.2f);
        }
    }
}
