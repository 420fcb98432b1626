/*
 * Sends one render texture to one of three cameras, chosen by the name of the camera passed in,
 * and clears the texture on the other two so they draw straight to the display. The follow camera
 * holds the texture from Start.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public Camera tankCam;
    public Camera topCam;
    public Camera followCam;
    public RenderTexture rt;

    void Start()
    {
        topCam.targetTexture = null;
        tankCam.targetTexture = null;
        followCam.targetTexture = rt;
    }

    public void SetCamera(Camera cam)
    {
        // Names are matched exactly and are case sensitive. The name "FollowCamera2" selects
        // tankCam, and any other name leaves every assignment as it was.
        if(cam.name.Equals("FollowCamera"))
        {
            topCam.targetTexture = null;
            tankCam.targetTexture = null;
            followCam.targetTexture = rt;
        }
        else if(cam.name.Equals("TopCamera"))
        {
            tankCam.targetTexture = null;
            followCam.targetTexture = null;
            topCam.targetTexture = rt;
        }
        else if(cam.name.Equals("FollowCamera2"))
        {
            topCam.targetTexture = null;
            followCam.targetTexture = null;
            tankCam.targetTexture = rt;
        }
    }

}
