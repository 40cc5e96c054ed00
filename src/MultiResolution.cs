/*
 * Stretches this object's x scale once, at start, by how much wider the screen is than a 480:800
 * aspect.
 */
using UnityEngine;

public class MultiResolution : MonoBehaviour
{

    private Transform m_tranform;

    private static float BASE_WIDTH = 480.0f;
    private static float BASE_HEIGHT = 800.0f;

    private float baseRatio, percentScale;

    // Use this for initialization
    void Start()
    {
        m_tranform = transform;
        setScale();
    }

    private void setScale()
    {
        baseRatio = (BASE_WIDTH / BASE_HEIGHT) * (Screen.height);

        // Example: 1280x800 gives baseRatio 480 and percentScale about 2.67, while a 480x800
        // screen gives 1.
        percentScale = (Screen.width) / baseRatio;

        m_tranform.localScale = new Vector3(m_tranform.localScale.x * percentScale, m_tranform.localScale.y, 1f);
    }
}
