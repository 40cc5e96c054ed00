/*
 * Turns this object about its z axis from a single-touch swipe, and spawns an "Arrow" in its pose
 * when B is pressed.
 */
using UnityEngine;

public class RotateMe : MonoBehaviour
{

    private Vector2 firstTouch;
    private Vector2 secondTouch;
    private Vector2 currentSwipe;

    public float speed = 0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            GameObject g = Instantiate(Resources.Load("Arrow")) as GameObject;
            g.transform.position = this.transform.position;
            g.transform.rotation = this.transform.rotation;
        }

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                secondTouch = new Vector2(touch.position.x, touch.position.y);
                // The direction is measured from where the touch began or last ended, not from the
                // previous frame, so holding a swipe keeps turning.
                currentSwipe = new Vector3(secondTouch.x - firstTouch.x, secondTouch.y - firstTouch.y);
                currentSwipe.Normalize();

                Debug.Log("Moving");

                // Example: a swipe straight up gives (0, 1) and z = 1, turning speed degrees per
                // Moved frame; straight right gives -1, and up-right at 45 degrees gives 0.
                float z = (currentSwipe.y - currentSwipe.x);
                this.transform.Rotate(Vector3.forward * z * speed);
            }


            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                firstTouch = new Vector2(touch.position.x, touch.position.y);

            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                firstTouch = new Vector2(touch.position.x, touch.position.y);

            }
        }
        Debug.Log(this.transform.eulerAngles);
    }
}
