using UnityEngine;

/// <summary>
/// On every arrow prefab. The arrow flies along its own x axis, turns with its flight, and once it
/// has left the view it asks the GameManager whether the level is lost, then removes itself.
/// </summary>
public class ArrowHandler : MonoBehaviour {

	// Used by the pin pickups; a bow arrow (type 0) takes its speed from the draw length instead.
	public float arrowForceSpeed;
	public int arrowType;

	void Start () {
		float speed = arrowType == 0 ? StaticManager.arrowSpeed : arrowForceSpeed;
		GetComponent<Rigidbody2D>().velocity = transform.right * speed;
	}
	
	void Update () {
		Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
		if(velocity.magnitude > 0)
		{
			transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg);
		}

		// Only the sides and the bottom count as leaving: an arrow shot high falls back into view.
		Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
		if(screenPos.x < 0 || screenPos.x > Screen.width || screenPos.y < 0)
		{
			GameObject.Find("GameManager").SendMessage("CheckForLevelFailed");
			Destroy(this.gameObject);
		}
	}
}
