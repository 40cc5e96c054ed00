using UnityEngine;
using System.Collections;

public class SingleAnimator : MonoBehaviour
{

    public Sprite[] spriteObj;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(StartLoopAnim());

    }



    /// <summary>
    /// Plays the sprites once, 0.02 seconds each, and leaves the last one showing.
    /// </summary>
    IEnumerator StartLoopAnim()
    {
        for (int i = 0; i < spriteObj.Length; i++)
        {
            this.GetComponent<SpriteRenderer>().sprite = spriteObj[i];

            yield return new WaitForSeconds(0.020f);
        }


    }

    // Update is called once per frame
    void Update()
    {

    }
}
