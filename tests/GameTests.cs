using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static readonly string Data = System.AppContext.BaseDirectory;

    public GameTests()
    {
        PlayerLoop.scripts.Clear();
        Application.dataPath = Data + "Assets";
        AudioListener.volume = 1;
        FirstStart(true);
    }

    static void FirstStart(bool value)
    {
        typeof(ShowProviderLogo).GetField("firstStart", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }

    static ChangeLogo Logo()
    {
        var logo = new GameObject("Logo").AddComponent<ChangeLogo>();
        logo.LogoSpr = logo.gameObject.AddComponent<SpriteRenderer>();
        logo._tempTexture3d = new Texture2D(5, 3);
        PlayerLoop.Frame(0.1f);
        return logo;
    }

    [Fact]
    public void LogoSpriteFromResourceElseInspectorTexture()
    {
        Sprite sprite = Logo().LogoSpr.sprite;
        Assert.Equal((new Rect(0, 0, 4, 2), new Vector2(0.5f, 0.5f), 1f), (sprite.rect, sprite.pivot, sprite.pixelsPerUnit));
        Application.dataPath = Data;
        ChangeLogo logo = Logo();
        Assert.Same(logo._tempTexture3d, logo.LogoSpr.sprite.texture);
    }

    [Fact]
    public void LoadPNG()
    {
        Texture2D texture = ChangeLogo.LoadPNG(Data + "Images/32.png");
        Assert.Equal((1, 32), (texture.width, texture.height));
        Assert.Null(ChangeLogo.LoadPNG(Data + "missing.png"));
    }

    [Fact]
    public void DevConsoleAppendsNewLinesOnce()
    {
        var text = new GameObject("Console").AddComponent<Text>();
        text.gameObject.AddComponent<DevConsole>();
        foreach (string line in new[] { "a", "a", "", "b" })
        {
            DevConsole.ConsoleLine = line;
            PlayerLoop.Frame(0.1f);
        }
        Assert.Equal("ab", text.text);
    }

    static (GameObject, Image, Image, Text) Scene()
    {
        var canvas = new GameObject("Canvas");
        var background = new GameObject("Background").AddComponent<Image>();
        background.transform.parent = canvas.transform;
        var splash = new GameObject("Splash").AddComponent<Image>();
        splash.transform.parent = background.transform;
        splash.gameObject.AddComponent<ShowProviderLogo>().CanvasParent = canvas;
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.muteSoundBtnTXT = menu.gameObject.AddComponent<Text>();
        PlayerLoop.Frame(0.1f);
        return (canvas, background, splash, menu.muteSoundBtnTXT);
    }

    [Fact]
    public void SplashFadesAndHides()
    {
        var (canvas, background, splash, button) = Scene();
        Assert.Equal((new Vector2(3, 60), new Color(0, 0, 1, 1)), (splash.sizeDelta, background.color));
        var alphas = new List<float>();
        while (canvas.activeSelf && alphas.Count < 100)
        {
            alphas.Add(splash.color.a);
            Assert.Equal(0, AudioListener.volume);
            PlayerLoop.Frame(0.1f);
        }
        Assert.Equal(0.5f, alphas[10], 2);
        Assert.Equal(alphas[19], alphas[29]);
        Assert.Equal(0.5f, alphas[40], 2);
        Assert.Equal((0f, 50, 1f, "Sound: on"), (alphas[0], alphas.Count, AudioListener.volume, button.text));
    }

    [Fact]
    public void KeySkipsSplash()
    {
        var (canvas, _, _, _) = Scene();
        Input.anyKeyDown = true;
        PlayerLoop.Frame(0.1f);
        Assert.Equal((false, 1f), (canvas.activeSelf, AudioListener.volume));
    }

    [Theory]
    [InlineData(null, false)]
    [InlineData("short.png", false)]
    [InlineData("32.png", true)]
    public void MissingOrShortSplashHides(string image, bool shown)
    {
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Application.streamingAssetsPath);
        if (image != null)
        {
            File.Copy(Data + "Images/" + image, Application.streamingAssetsPath + "/prov.png");
        }
        Assert.Equal(shown, Scene().Item1.activeSelf);
    }

    [Fact]
    public void LaterSplashHidesAtOnce()
    {
        FirstStart(false);
        var (canvas, _, _, button) = Scene();
        Assert.Equal((false, 1f, "Sound: on"), (canvas.activeSelf, AudioListener.volume, button.text));
    }
}
