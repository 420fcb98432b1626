/*
 * Lets a UI event give the render texture to the assigned camera through the scene's
 * CameraManager, which is found once at Start.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour
{
    public Camera assignCamera;
    private CameraManager camControl;
 
    private void Start()
    {
        camControl = (FindObjectOfType(typeof(CameraManager)) as CameraManager);
    }
    public void SwitchToCamera()
    {
        camControl.SetCamera(assignCamera);
    }
}
