/*
 * Drives the game's scripts through the stub player loop. Before each test, the constructor clears
 * registered scripts, points the data path at the output's Assets folder, sets full volume, and
 * uses reflection to reset ShowProviderLogo's private static firstStart flag to true. Tests run
 * one at a time because they share these statics. Run builds a scene and steps one frame, which
 * sends Awake and Start.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static readonly string Data = System.AppContext.BaseDirectory;

    public GameTests()
    {
        // Without clearing, scripts from earlier tests' scenes would stay registered and keep
        // running in later frames.
        PlayerLoop.scripts.Clear();
        Application.dataPath = Data + "Assets";
        AudioListener.volume = 1;
        FirstStart(true);
    }

    static void FirstStart(bool value)
    {
        typeof(ShowProviderLogo).GetField("firstStart", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }

    static Scene Run()
    {
        var scene = new Scene();
        PlayerLoop.Frame(0.1f);
        return scene;
    }

    [Fact]
    public void LogoSpriteFromResourceElseInspectorTexture()
    {
        Sprite sprite = Run().Logo.LogoSpr.sprite;
        // With the Assets data path the sprite is 4x2, with a centre pivot and 1 pixel per unit.
        // Pointing the data path at the output folder instead makes the sprite wrap the Inspector
        // texture.
        Assert.Equal((new Rect(0, 0, 4, 2), new Vector2(0.5f, 0.5f), 1f), (sprite.rect, sprite.pivot, sprite.pixelsPerUnit));
        Application.dataPath = Data;
        ChangeLogo logo = Run().Logo;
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
        var scene = new Scene();
        foreach (string line in new[] { "a", "a", "", "b" })
        {
            DevConsole.ConsoleLine = line;
            PlayerLoop.Frame(0.1f);
        }
        // Repeated and empty lines add nothing, so the lines a, a, empty, b give ab.
        Assert.Equal("ab", scene.Console.text);
    }

    [Fact]
    public void SplashFadesAndHides()
    {
        Scene scene = Run();
        Assert.Equal((new Vector2(3, 60), new Color(0, 0, 1, 1)), (scene.Splash.sizeDelta, scene.Background.color));
        var alphas = new List<float>();
        while (scene.Canvas.activeSelf && alphas.Count < 100)
        {
            alphas.Add(scene.Splash.color.a);
            Assert.Equal(0, AudioListener.volume);
            PlayerLoop.Frame(0.1f);
        }
        // At 0.1 s per frame, the alpha starts at 0, is near 0.5 at frame 10, is equal at frames
        // 19 and 29, and is near 0.5 again at frame 40. The canvas hides after 50 frames, with the
        // volume restored and the button reading Sound: on.
        Assert.Equal(0.5f, alphas[10], 2);
        Assert.Equal(alphas[19], alphas[29]);
        Assert.Equal(0.5f, alphas[40], 2);
        Assert.Equal((0f, 50, 1f, "Sound: on"), (alphas[0], alphas.Count, AudioListener.volume, scene.Menu.muteSoundBtnTXT.text));
    }

    [Fact]
    public void KeySkipsSplash()
    {
        Scene scene = Run();
        Input.anyKeyDown = true;
        PlayerLoop.Frame(0.1f);
        Assert.Equal((false, 1f), (scene.Canvas.activeSelf, AudioListener.volume));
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
            // With no prov.png, or with short.png, the canvas hides on the first frame; 32.png
            // keeps it shown.
            File.Copy(Data + "Images/" + image, Application.streamingAssetsPath + "/prov.png");
        }
        Assert.Equal(shown, Run().Canvas.activeSelf);
    }

    [Fact]
    public void LaterSplashHidesAtOnce()
    {
        FirstStart(false);
        Scene scene = Run();
        Assert.Equal((false, 1f, "Sound: on"), (scene.Canvas.activeSelf, AudioListener.volume, scene.Menu.muteSoundBtnTXT.text));
    }
}
