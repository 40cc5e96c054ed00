/*
 * Moves moveTo back and forth: a coroutine switches the target between point1 and point2 every
 * timeToSwitchPoint seconds, and Update eases moveTo's localPosition toward the current target.
 */
using UnityEngine;
using System.Collections;

public class MetalMover : MonoBehaviour {

	GameObject currentTransform;

	public GameObject point1;
	public GameObject point2;

	public GameObject moveTo;

	public float timeToSwitchPoint = 2f;
	public float smoothNess = 1.2f;

	// Use this for initialization
	void Start () {
		StartCoroutine( PointToPoint() );
	}

	IEnumerator PointToPoint()
	{
		// This step runs inside StartCoroutine before the first yield, so currentTransform is set
		// before Update reads it.
		currentTransform = point1 ;
		yield return new WaitForSeconds(timeToSwitchPoint);
		currentTransform = point2;
		yield return new WaitForSeconds(timeToSwitchPoint);
		StartCoroutine( PointToPoint() );
	}

	// Update is called once per frame
	void Update () {
		moveTo.transform.localPosition = Vector3.Lerp( moveTo.transform.localPosition, currentTransform.transform.localPosition, Time.deltaTime * smoothNess);
	}
}
