using UnityEngine;

/// <summary>
/// The Google sign-in button's look: texture 0 when signed out, 1 when signed in.
/// </summary>
public class SignInGoogle : MonoBehaviour {

	public Texture[] textures;

	public void ChangeTextureTo(int index)
	{
		GetComponent<GUITexture>().texture = textures[index];
	}
}
