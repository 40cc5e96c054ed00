/*
 * Shows a loading screen with a full-screen background and animated dots, and makes sure one menu
 * background sound object exists. After a few seconds it loads the scene named Level plus the
 * stored Level number, unless shouldLoad is true.
 */
using UnityEngine;
using System.Collections;

public class LoadingLevel : MonoBehaviour
{
    public GUITexture bg;
    public GUITexture loadingText;
    public GUIText dotText;

    float dignWidth = 1280;
    float dignHeight = 800;

    public bool shouldLoad;

    void Start()
    {
        Call7seasGoogleAd("B", "Show");
        // The background fills the whole screen and skips the 1280x800 design scaling.
        bg.pixelInset = new Rect(0, 0, Screen.width, Screen.height);

        Call7seasGoogleAd("F", "Request");

        SizeTo(loadingText, 204, 42);

        dotText.fontSize = Screen.width / 24;
        StartCoroutine(DotText());

        LoadSound();
    }

    void LoadSound()
    {
        // Instantiate names copies with a (Clone) suffix, so this finds an earlier copy and only
        // moves it rather than creating a second one.
        if (GameObject.Find("MenuBgSound(Clone)") == null)
        {
            GameObject bgSound = Instantiate(Resources.Load("MenuBgSound")) as GameObject;
            bgSound.transform.position = Camera.main.transform.position;
        }
        else
        {
            GameObject.Find("MenuBgSound(Clone)").transform.position = Camera.main.transform.position;
        }
    }

    /// <summary>
    /// Clears the text, adds a dot every 0.1 s up to four, then starts a fresh copy of itself and
    /// keeps going. Each copy waits 3 more seconds and, unless shouldLoad is true, loads Level plus
    /// the stored number, so the first load comes about 3.4 s after Start.
    /// </summary>
    IEnumerator DotText()
    {
        dotText.text = string.Empty;
        yield return new WaitForSeconds(0);
        for(int j=0;j<4;j++)
        {
            yield return new WaitForSeconds(0.1f);
            dotText.text += ".";
        }

        StartCoroutine(DotText());

        yield return new WaitForSeconds(3);
        if(!shouldLoad)
        Application.LoadLevel("Level" + PlayerPrefs.GetInt("Level"));
    }
    void Call7seasGoogleAd(string type,string callTo)
    {
    }
    void ShowBannerAd(){
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowBanner();
        }
    }
    void HideBannerAd(){
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().HideBanner();
        }
    }
    IEnumerator ShowAds(string pageType,float betweenDelay){

        yield return new WaitForSeconds(betweenDelay);
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowAd(pageType);
        }
    }
    void Update()
    {
    }
    void SizeTo(GUITexture guitextureName, float textureWidth, float textureHeight)
    {
        guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / dignWidth), Screen.height * (textureHeight / dignHeight));

    }
}
