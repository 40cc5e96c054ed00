/*
 * Sits on one body part of an enemy, and the first Arrow or ArrowSilver to enter it kills that
 * enemy, plays the pose named by animationType, drops its apple and reports the failure to
 * GameManager.
 */
using UnityEngine;

public class EnemyBodyTrigger : MonoBehaviour {

	GameObject GameM;
	public string animationType;
	public GameObject parentObj;
	// Use this for initialization
	void Start () {
		GameM = GameObject.Find("GameManager");
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter2D(Collider2D col){
		// The isdie flag on the shared EnemyManager stops any later hit on any body part from
		// running this again.
		if(col.gameObject.tag == "Arrow" && !parentObj.GetComponent<EnemyManager>().isdie || col.gameObject.tag == "ArrowSilver" && !parentObj.GetComponent<EnemyManager>().isdie){
			AudioSource.PlayClipAtPoint((Resources.Load("PainSound")) as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			parentObj.GetComponent<EnemyManager>().isdie = true;
			parentObj.SendMessage(animationType);
			parentObj.SendMessage("DropApple");
			Destroy(col.gameObject);
			GameManager.IsEnemyDie = true;
			GameM.SendMessage("LevelFailedByTime");
		}
	}

}
