/*
 * Reloads an arrow when struck, like PinArrow, but the new "PinArrow" gets arrowType 2 and a force
 * taken from an animator's current frame, and the parent object is removed.
 */
using UnityEngine;

public class PinArrowWithSpeed : MonoBehaviour
{

    public GameObject pointToLoad;
    public GameObject getSpeedFrom;
    private int loadCount = 0;
    public GameObject hitObj;

    // Use this for initialization
    void Start()
    {

    }

    void LoadArrow()
    {
        GameObject g = Instantiate(Resources.Load("PinArrow")) as GameObject;
        g.GetComponent<ArrowHandler>().arrowType = 2;
        // The force is the LoopAnimator frame index times 0.1, so frame 7 gives 0.7 and frame 0
        // gives 0.
        g.GetComponent<ArrowHandler>().arrowForceSpeed = getSpeedFrom.GetComponent<LoopAnimator>().speed * 0.1f;
        Physics2D.IgnoreCollision(g.GetComponent<Collider2D>(), hitObj.GetComponent<Collider2D>());
        g.transform.position = pointToLoad.transform.position;
        g.transform.rotation = pointToLoad.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Arrow" && loadCount == 0 || col.gameObject.tag == "ArrowGold" && loadCount == 0 || col.gameObject.tag == "ArrowSilver" && loadCount == 0)
        {
            // hitObj must be set before LoadArrow, which reads its collider to ignore collisions
            // with the new arrow.
            hitObj = col.gameObject;
            loadCount++;
           AudioSource.PlayClipAtPoint(Resources.Load("BonusSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
            LoadArrow();
            // This removes the parent, so the object must have one.
            Destroy(this.gameObject.transform.parent.gameObject);
        }
    }
}
