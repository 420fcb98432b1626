/*
 * Keeps the object at the world offset from the target that it had at Start. It eases toward that
 * point every physics step and can turn to face a second object.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    //TARGET USED TO FOLLOW BEHAVIOUR
    public GameObject targetObj;

    //TARGET USED SIMPLY TO LOOK AT
    public GameObject lookTarget;

    public float smoothSpeed;

    private Vector3 targetPos;
    private Vector3 desiredPos;
    private Vector3 lookDirection;
    private Vector3 smoothedPos;

    private float xShift;
    private float yShift;
    private float zShift;

    private void Start()
    {
        // The offset is taken once and does not rotate, so when the target turns the follower
        // keeps the same world offset and only moves.
        xShift = transform.position.x - targetObj.transform.position.x;
        yShift = transform.position.y - targetObj.transform.position.y;
        zShift = transform.position.z - targetObj.transform.position.z;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // MAKE SURE ITS THERE FIRST!!!
        if (targetObj)
        {
            targetPos = new Vector3(targetObj.transform.position.x, targetObj.transform.position.y, targetObj.transform.position.z);
            desiredPos = new Vector3(targetPos.x + xShift, targetPos.y + yShift, targetPos.z + zShift);

            // smoothSpeed is the share of the remaining gap covered each FixedUpdate. For example,
            // at 0.1 with a 10-unit gap the object moves 1 unit, then 0.9. Lerp clamps it, so
            // values of 1 or more jump straight to the point.
            smoothedPos = Vector3.Lerp(transform.position, desiredPos, smoothSpeed);

            transform.position = smoothedPos;

            if (lookTarget)
            {
                transform.LookAt(lookTarget.transform);
            }
        }
    }
}
