/*
 * Holds an enemy's dead flag and its death pose for each body part. Each Animate method is called
 * by name through SendMessage, hides the enemy's own sprite and activates the matching pose
 * object, and DropApple lets a held apple fall.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {

	SpriteRenderer thisSpriteRenderer;
	public bool isdie;

	public GameObject HeadObj,Chest1Obj,neckobj,stomachobj,lowerbodyobj,legsobj;
	public GameObject AppleToDrop;
	// Use this for initialization
	void Start () {
		thisSpriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void DropApple(){
		if(AppleToDrop){
			// Adding a Rigidbody2D puts the apple under physics, and turning off the trigger makes
			// its collider solid so it lands instead of passing through things.
			AppleToDrop.AddComponent<Rigidbody2D>();
			AppleToDrop.GetComponent<PolygonCollider2D>().isTrigger = false;
		}
	}

	void AnimateChest1Hit(){
		thisSpriteRenderer.enabled = false;
		Chest1Obj.SetActive(true);
		Debug.Log("Chest HIT");
	}

	void AnimateHeadHit(){
		thisSpriteRenderer.enabled = false;
		HeadObj.SetActive(true);
		Debug.Log("Head Hit");
	}
	
	void AnimateNeckHit(){
		thisSpriteRenderer.enabled = false;
		neckobj.SetActive(true);
		Debug.Log("NeckHit");
	}
	
	void AnimateStomachHit(){
		thisSpriteRenderer.enabled = false;
		stomachobj.SetActive(true);
		Debug.Log("StomachHit");
	}
	
	void AnimateLowerBodyHit(){
		thisSpriteRenderer.enabled = false;
		lowerbodyobj.SetActive(true);
		Debug.Log("LwoerBody HIT");
	}
	
	void AnimateLegsHit(){
		thisSpriteRenderer.enabled = false;
		legsobj.SetActive(true);
		Debug.Log("Legs HIT");
	}
}
