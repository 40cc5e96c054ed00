using UnityEngine;

/// <summary>
/// Shows the signed-in player's icon, or its own texture of the given index when there is none.
/// </summary>
public class GoogleAvatar : MonoBehaviour {

	public Texture[] textures;

	public void SetAvatar(int index, Texture2D icon)
	{
		GetComponent<GUITexture>().texture = icon != null ? icon : textures[index];
	}
}
