/*
 * Shows an optional splash image from StreamingAssets once per run, fading it in, holding it and
 * fading it out before hiding its canvas. Start loads the splash and optional background files
 * synchronously. A missing or rejected splash, or any exception, hides the canvas at once. The
 * static firstStart flag makes every later Start hide the canvas immediately. Sound is muted while
 * the fade runs and restored when it ends or a key press skips it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowProviderLogo : MonoBehaviour
{
    const string fileName = "prov.png";
    const string fileNameBack = "prov_back.png";
    public GameObject CanvasParent;
    private Image SplashScreenProvider;
    private Image BackGroundProvider;
    private Texture2D SplashScreenTexture;
    private Texture2D BackGroundTexture;
    private Color StartColor;
    private Color EndColor;
    public float speed = 0.5f;

    static bool firstStart = true;

    private void OnDisable()
    {
        // Whenever this component is disabled while a main menu exists, the mute state is flipped
        // and the menu's mute button is updated to match.
        if (MainMenu.instance != null)
        {
            bool tempMute = !SoundManager.GetInstance().mute;
            SoundManager.GetInstance().mute = tempMute;
            MainMenu.instance.updateMuteSoundBtn(tempMute);
        }
    }

    void Start()
    {
        try
        {
            // Later instances in the same run skip the splash, hide the canvas and flip mute the
            // same way OnDisable does.
            if (!firstStart)
            {
                CanvasParent.SetActive(false);
                if (MainMenu.instance != null)
                {
                    bool tempMute = !SoundManager.GetInstance().mute;
                    SoundManager.GetInstance().mute = tempMute;
                    MainMenu.instance.updateMuteSoundBtn(tempMute);
                }
                return;
            }

            firstStart = false;
            SplashScreenProvider = GetComponent<Image>();
            // The background Image is on the parent object, so this script expects to sit on a
            // child of an Image.
            BackGroundProvider = transform.parent.GetComponent<Image>();
            SplashScreenTexture = LoadTexture(Application.streamingAssetsPath + "/" + fileName);
            BackGroundTexture = LoadTexture(Application.streamingAssetsPath + "/" + fileNameBack);
            if (SplashScreenTexture == null)
            {
                CanvasParent.SetActive(false);
                return;
            }
            if (CanvasParent.activeSelf)
            {
                // The fade runs between the image's own colour at alpha 0 and the same colour at
                // alpha 1.
                StartColor = new Color(SplashScreenProvider.color.r, SplashScreenProvider.color.g, SplashScreenProvider.color.b, 0);
                EndColor = new Color(SplashScreenProvider.color.r, SplashScreenProvider.color.g, SplashScreenProvider.color.b, 1);
                if (BackGroundTexture)
                {
                    // The background takes only the colour of the file's bottom-left pixel, not
                    // the image itself.
                    BackGroundProvider.color = BackGroundTexture.GetPixel(0, 0);
                }
                SplashScreenProvider.sprite = Sprite.Create(SplashScreenTexture, new Rect(0, 0, SplashScreenTexture.width, SplashScreenTexture.height), new Vector2(0.5f, 0.5f));
                // Sizes the Image to the texture's pixel dimensions.
                SplashScreenProvider.SetNativeSize();
                StartCoroutine(GlowSplashScreen());
            }
        }
        catch(System.Exception e)
        {
            CanvasParent.SetActive(false);
        }
    }

    IEnumerator GlowSplashScreen()
    {
        // The previous mute state is saved so every exit path, whether skipped or finished,
        // restores it.
        bool OldMute = SoundManager.GetInstance().mute;
        SoundManager.GetInstance().mute = true;
        float t = 0;
        while (t < 1)
        {
            SplashScreenProvider.color = Color.Lerp(StartColor, EndColor, t);
            // With speed 0.5, t goes from 0 to 1 in about 2 seconds, so fade-in and fade-out take
            // about 2 seconds each around a 1-second hold.
            t += Time.deltaTime * speed;
            if (Input.anyKeyDown)
            {
                CanvasParent.SetActive(false);
                SoundManager.GetInstance().mute = OldMute;
                yield break;
            }
            yield return null;
        }
        float PauseTime = 1;
        while (PauseTime > 0)
        {
            PauseTime -= Time.deltaTime;
            if (Input.anyKeyDown)
            {
                CanvasParent.SetActive(false);
                SoundManager.GetInstance().mute = OldMute;
                yield break;
            }
            yield return null;
        }
        // t leaves the fade-in at or just above 1, so this loop mirrors the fade back down to 0.
        while (t > 0)
        {
            SplashScreenProvider.color = Color.Lerp(StartColor, EndColor, t);
            t -= Time.deltaTime * speed;
            if (Input.anyKeyDown)
            {
                CanvasParent.SetActive(false);
                SoundManager.GetInstance().mute = OldMute;
                yield break;
            }
            yield return null;
        }
        CanvasParent.SetActive(false);
        SoundManager.GetInstance().mute = OldMute;
        yield break;
    }

    Texture2D LoadTexture(string file_name)
    {
        string file_url = file_name.Replace('\\', '/');
        // This starting size is replaced when the downloaded image is decoded into the texture.
        Texture2D texture2D = new Texture2D(Screen.width, Screen.height, TextureFormat.RGBA32, false);

        using WWW www = new WWW(file_url);

        // Polls on the main thread until the request finishes, so Start waits for the whole load.
        while (!www.isDone)
        { }

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            return null;
        }

        try
        {
            www.LoadImageIntoTexture(texture2D);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
            return null;
        }

        // Decoded images shorter than 50 pixels are rejected unless exactly 32 pixels tall: a
        // 40-pixel-tall file returns null, a 32-pixel one is kept.
        if (texture2D.height < 50 && texture2D.height != 32)
        {
            return null;
        }

        return texture2D;
    }
}
