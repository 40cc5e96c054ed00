using UnityEngine;

public class UsingDragRotation : MonoBehaviour {

	private Vector3 currentPos;
	private Vector3 screenPoint;
	private Vector3 offset;

	private GameObject GameM;
	public GameObject pointToLoad;
	public GameObject childObj;
	
	private GameObject dragObjC;
	private GameObject pivotObj;
	public static int count=0;	


	void Start () {
		dragObjC=GameObject.Find("DragObjC");
		pivotObj=GameObject.Find("Pivot");
		GameM=GameObject.Find("GameManager");
	}

	public GameObject goldenEffect;
	public GameObject silverEffect;
	public GameObject fireEffect;

	void CheckArrowEffect(){
		
		switch (GameManager.nameOfArrow)
		{
		case "Arrow":
			goldenEffect.SetActive(false);
			silverEffect.SetActive(false);
			fireEffect.SetActive(false);
			break;
			
		case "ArrowGold":
			goldenEffect.SetActive(true);
			silverEffect.SetActive(false);
			fireEffect.SetActive(false);
			break;
			
		case "ArrowSilver":
			goldenEffect.SetActive(false);
			silverEffect.SetActive(true);
			fireEffect.SetActive(false);
			break;
			
		case "ArrowFire":
			goldenEffect.SetActive(false);
			silverEffect.SetActive(false);
			fireEffect.SetActive(true);
			break;
			
		}
		
		
	}


	void Update () {

		//if no arrows remove tracker
		if(GameM.GetComponent<GameManager>().NumberofArrows <= 0)
		{
			return;
		
		}
		if(Input.GetMouseButtonDown(0))
		{
			currentPos = Input.mousePosition;
		}
		
	    foreach (Touch touch in Input.touches){ 

			
			if (count == 0 && GameM.GetComponent<GameManager>().NumberofArrows > 0 && !GameManager.IsEnemyDie)
			 if (touch.phase == TouchPhase.Moved){	                    
	
					screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
					
					CheckArrowEffect();
					
					#if UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8 ||UNITY_3DS 
					transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,  Input.mousePosition.y,screenPoint.z));
					this.dragObjC.transform.position = pivotObj.transform.position;				
				    this.dragObjC.transform.parent = this.transform;
					Vector3 differ = currentPos - Input.mousePosition;
				Debug.Log(differ.magnitude);
				if(differ.magnitude > 15){
					count++ ; 
				}
					
					
					#endif



				
			}

			
		}


		
		if (( Input.GetMouseButtonUp(0)) && GameM.GetComponent<GameManager>().NumberofArrows > 0 &&  count>0 && !GameManager.IsEnemyDie)
		{

				count = 0;
				#if UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8 ||UNITY_3DS				

				Vector3 dist = this.dragObjC.transform.position- this.pointToLoad.transform.position;
				StaticManager.arrowSpeed = dist.magnitude;
				GameObject g=Instantiate(Resources.Load(GameManager.nameOfArrow)) as GameObject; 			

                GameManager.nameOfArrow = "Arrow";
				CheckArrowEffect();
				
				AudioSource.PlayClipAtPoint(Resources.Load("ArrowRelease") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);				
				GameM.GetComponent<GameManager>().NumberofArrows--;
				GameM.SendMessage("CheckTexts");
				g.transform.position = pointToLoad.transform.position;
				g.transform.rotation = pointToLoad.transform.rotation;
				count=0;
				
					#endif				
		}
		
		if(count > 0)
		{
			#if UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8 ||UNITY_3DS				
			//keeping the position at 0 since touch doesnt seem to work without mouse click
			var curScreenPoint = new Vector3(Input.mousePosition.x,  Input.mousePosition.y, screenPoint.z);
				var curPosition =Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
				transform.position = new Vector3(curPosition.x,curPosition.y,0);
				//Checking the distance and assigning to the Arrow speed in StaticManager
				
				Vector3 dist = this.dragObjC.transform.position- this.pointToLoad.transform.position;
				StaticManager.arrowSpeed = dist.magnitude*0.65f;
			#endif
			
		}
		#if UNITY_EDITOR || UNITY_DASHBOARD_WIDGET || UNITY_STANDALONE_WIN || UNITY_STANDALONE_OSX || UNITY_WEBPLAYER || UNITY_WII || UNITY_WIIU || UNITY_NACL || UNITY_FLASH || UNITY_BLACKBERRY
			
		if (count == 0 && GameM.GetComponent<GameManager>().NumberofArrows > 0 && !GameManager.IsEnemyDie)
		if(Input.GetMouseButton(0)){
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			
			CheckArrowEffect();
			
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x,  Input.mousePosition.y, screenPoint.z);
				
				transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint);
			
				
				dragObjC.transform.position = pivotObj.transform.position;
				dragObjC.transform.parent = this.transform;
				
				Vector3 differ = currentPos - Input.mousePosition;
				Debug.Log(differ.magnitude);
				if(differ.magnitude > 15){
					count++ ; 
				}
					
				
		}		
		
		if (( Input.GetMouseButtonUp(0)) && GameM.GetComponent<GameManager>().NumberofArrows > 0 &&  count>0 && !GameManager.IsEnemyDie)
		{
			count = 0;
				Vector3 dist = this.dragObjC.transform.position- this.pointToLoad.transform.position;
				StaticManager.arrowSpeed = dist.magnitude;

				GameObject g=Instantiate(Resources.Load(GameManager.nameOfArrow)) as GameObject; 			

                GameManager.nameOfArrow = "Arrow";
				CheckArrowEffect();
				
				AudioSource.PlayClipAtPoint(Resources.Load("ArrowRelease") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);				
				GameM.GetComponent<GameManager>().NumberofArrows--;
				GameM.SendMessage("CheckTexts");
				g.transform.position = pointToLoad.transform.position;
				g.transform.rotation = pointToLoad.transform.rotation;
				count=0;					
		}
		

		
		if(count > 0)
		{
			var curScreenPoint = new Vector3(Input.mousePosition.x,  Input.mousePosition.y, screenPoint.z);
			var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			transform.position = new Vector3(curPosition.x,curPosition.y,0);
			//Checking the distance and assigning to the Arrow speed in StaticManager
			
			Vector3 dist = this.dragObjC.transform.position- this.pointToLoad.transform.position;
				StaticManager.arrowSpeed = dist.magnitude*0.65f;
			
		}

		
		#endif
	
	}
	


}
