using UnityEngine;

public class StaticManager : MonoBehaviour
{

    /// <summary>
    /// Static fields are shared by every instance and keep their values across scene loads.
    /// </summary>
    public static float arrowSpeed;

    public static Vector3 threadPos;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
