/*
 * When an object with any of the three arrow tags enters its trigger, it plays a bonus sound,
 * spawns a "PinArrow" in pointToLoad's pose with forceSpeed, and removes itself.
 */
using UnityEngine;

public class PinArrow : MonoBehaviour {

	public GameObject pointToLoad;
	public float forceSpeed = 0f;
	private int loadCount = 0;
	public GameObject hitObj;

	// Use this for initialization
	void Start () {
	
	}

	void LoadArrow()
	{
		GameObject g = Instantiate( Resources.Load("PinArrow") ) as GameObject;
		g.GetComponent<ArrowHandler>().arrowForceSpeed = forceSpeed;
		// The new arrow ignores the arrow that struck this object.
		Physics2D.IgnoreCollision( g.GetComponent<Collider2D>(), hitObj.GetComponent<Collider2D>() );
		g.transform.position = pointToLoad.transform.position;
		g.transform.rotation = pointToLoad.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Arrow" && loadCount == 0 || col.gameObject.tag == "ArrowGold" && loadCount == 0 || col.gameObject.tag == "ArrowSilver" && loadCount == 0)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("BonusSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);

			hitObj = col.gameObject;
			// Destroy waits until the end of the frame, so loadCount stops a second trigger in
			// that frame from spawning another arrow.
			loadCount ++;
			LoadArrow();
			Destroy( this.gameObject );
		}
	}
}
