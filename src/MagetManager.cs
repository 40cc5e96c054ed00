/*
 * Replaces an "Arrow"-tagged object that enters this trigger with a DummyArrowMagnet copy in the
 * same pose, then eases that copy toward this object each frame.
 */
using UnityEngine;

public class MagetManager : MonoBehaviour {

	private GameObject arrowDummy;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		ApplyMagnet();
	}

	void ApplyMagnet()
	{
		if(arrowDummy)
		{
			arrowDummy.transform.position = Vector3.Lerp(arrowDummy.transform.position, transform.position, Time.deltaTime * 2f);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Arrow" )
		{
			GameObject g = Instantiate( Resources.Load("DummyArrowMagnet") ) as GameObject;
			g.transform.position = col.transform.position;
			g.transform.localRotation = col.gameObject.transform.localRotation;
			// Only the newest copy is tracked, so an earlier copy stops moving when another arrow
			// arrives.
			arrowDummy = g;
			Destroy( col.gameObject );
		}
	}

}
