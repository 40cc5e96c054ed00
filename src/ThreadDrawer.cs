using UnityEngine;

/// <summary>
/// Keeps a two-point LineRenderer between this object and endPointObj every frame.
/// </summary>
public class ThreadDrawer : MonoBehaviour {

    public GameObject endPointObj;	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // endPointObj must be assigned, or this throws each frame.
        GetComponent<LineRenderer>().SetPosition(0, transform.position);
        GetComponent<LineRenderer>().SetPosition(1, endPointObj.transform.position);
	}
}
