using UnityEngine;

public class SpeedLengthHandler : MonoBehaviour {

	public GameObject dragObj;
	public GameObject mainBowObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 vector = dragObj.transform.position - mainBowObj.transform.position ;

		if(vector.magnitude > 4){
			this.transform.localScale = new Vector3(-0.65f,1,1);
		} else {
			// Negative x keeps the bar mirrored; a drag of 2 units gives a scale of -0.3.
			this.transform.localScale = new Vector3(-vector.magnitude * 0.15f,1,1);
		}
	}
}
