using UnityEngine;

public class SplitAppleManager : MonoBehaviour {

	public int directioins = 0;

	// Use this for initialization
	void Start () {
		// directioins sets the sign and size of the sideways push, e.g. -1 gives a local force of
		// (-250, 50) and 0 pushes only up.
		GetComponent<Rigidbody2D>().AddRelativeForce( new Vector2(directioins * 250, 50));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
