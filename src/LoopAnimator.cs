/*
 * Shows each sprite in spriteObj in turn every 0.02 seconds of scaled time, without end, and
 * publishes the current frame index in speed.
 */
using UnityEngine;
using System.Collections;

public class LoopAnimator : MonoBehaviour
{

    public Sprite[] spriteObj;

    public int speed;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(StartLoopAnim());
    }

    IEnumerator StartLoopAnim()
    {
        for (int i = 0; i < spriteObj.Length; i++)
        {
            // speed runs from 0 to Length-1, and PinArrowWithSpeed reads it as a launch force.
            speed = i;
            this.GetComponent<SpriteRenderer>().sprite = spriteObj[i];

            yield return new WaitForSeconds(0.020f);
        }

        StartCoroutine(StartLoopAnim());
    }

    // Update is called once per frame
    void Update()
    {

    }
}
