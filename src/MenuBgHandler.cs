using UnityEngine;

public class MenuBgHandler : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad( this.gameObject );
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// This object survives scene loads and removes itself on the first scene that has a
    /// GameManager.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (FindObjectOfType<GameManager>())
        {
            Destroy(this.gameObject);
        }
    }
}
