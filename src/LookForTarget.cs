/*
 * Aims a rotating part at the object named "DragObjC" and mirrors two sprites so they are not
 * drawn upside down when the aim points left. Start aims once, and Update repeats the same steps
 * each frame unless UsingDragRotation.count is zero. pivotPoint is the origin of the aim and is
 * pulled to pivotFollow when it is more than 1.5 units from the target.
 */
using UnityEngine;

public class LookForTarget : MonoBehaviour
{

    public GameObject lookAtObj;
    public GameObject childObj;
    private Transform target;
    private Vector3 v_diff;
    private float atan2;
    public GameObject childObjs;
    public GameObject pivotPoint;
    public GameObject pivotFollow;
    public GameObject remainingBody;



    // Use this for initialization
    void Start()
    {
        lookAtObj = GameObject.Find("DragObjC");
        target = lookAtObj.transform;
        v_diff = (target.position - pivotPoint.transform.position);

        if (v_diff.magnitude > 1.5f)
        {
            pivotPoint.transform.position = pivotFollow.transform.position;
        }
        // Halving both parts keeps their ratio and signs, so the angle equals Atan2(v_diff.y,
        // v_diff.x).
        atan2 = Mathf.Atan2(v_diff.y / 2, v_diff.x / 2);
        childObjs.transform.rotation = Quaternion.Euler(0f, 0f, atan2 * Mathf.Rad2Deg);



        // Atan2 gives -180 to 180 degrees but localEulerAngles gives 0 to 360, so an aim of -45
        // reads back as 315 and takes the else branch.
        float x = childObjs.transform.localEulerAngles.z;

        // Example: v_diff (-1, 1) gives 135 degrees, inside 90..270, so childObj is flipped on y
        // and remainingBody gets a positive x scale.
        if (x > 90 && x < 270)
        {
            childObj.transform.localScale = new Vector3(childObj.transform.localScale.x, -0.234f, childObj.transform.localScale.z);
            remainingBody.transform.localScale = new Vector3(1.074142f, remainingBody.transform.localScale.y, remainingBody.transform.localScale.z);
        }
        else
        {
            childObj.transform.localScale = new Vector3(childObj.transform.localScale.x, 0.234f, childObj.transform.localScale.z);
            remainingBody.transform.localScale = new Vector3(-1.074142f, remainingBody.transform.localScale.y, remainingBody.transform.localScale.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // While the count is zero, the last aim and flip stay as they are.
        if (UsingDragRotation.count == 0)
        {
            return;
        }


        target = lookAtObj.transform;
        v_diff = (target.position - pivotPoint.transform.position);

        if (v_diff.magnitude > 1.5f)
        {
            pivotPoint.transform.position = pivotFollow.transform.position;
        }

        atan2 = Mathf.Atan2(v_diff.y / 2, v_diff.x / 2);
        childObjs.transform.rotation = Quaternion.Euler(0f, 0f, atan2 * Mathf.Rad2Deg);


        float x = childObjs.transform.localEulerAngles.z;

        if (x > 90 && x < 270)
        {
            childObj.transform.localScale = new Vector3(childObj.transform.localScale.x, -0.234f, childObj.transform.localScale.z);
            remainingBody.transform.localScale = new Vector3(1.074142f, remainingBody.transform.localScale.y, remainingBody.transform.localScale.z);

        }
        else
        {
            childObj.transform.localScale = new Vector3(childObj.transform.localScale.x, 0.234f, childObj.transform.localScale.z);
            remainingBody.transform.localScale = new Vector3(-1.074142f, remainingBody.transform.localScale.y, remainingBody.transform.localScale.z);

        }

    }
}
