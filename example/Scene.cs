/*
 * Builds the objects the game's scripts expect and fills their Inspector fields. The splash sits
 * under the background, which sits under the canvas, so deactivating the canvas also makes both
 * inactive in the hierarchy. Adding a script only registers it with the player loop; its Awake and
 * Start run on the first frame.
 */
using UnityEngine;
using UnityEngine.UI;

// The game's scene, with the Inspector's fields filled.
public class Scene
{
    public GameObject Canvas = new GameObject("Canvas");
    public Image Background = new GameObject("Background").AddComponent<Image>();
    public Image Splash = new GameObject("Splash").AddComponent<Image>();
    public ChangeLogo Logo = new GameObject("Logo").AddComponent<ChangeLogo>();
    public Text Console = new GameObject("Console").AddComponent<Text>();
    public MainMenu Menu = new GameObject("MainMenu").AddComponent<MainMenu>();

    public Scene()
    {
        Background.transform.parent = Canvas.transform;
        Splash.transform.parent = Background.transform;
        Splash.gameObject.AddComponent<ShowProviderLogo>().CanvasParent = Canvas;
        Logo.LogoSpr = Logo.gameObject.AddComponent<SpriteRenderer>();
        Logo._tempTexture3d = new Texture2D(8, 8);
        Console.gameObject.AddComponent<DevConsole>();
        Menu.muteSoundBtnTXT = Menu.gameObject.AddComponent<Text>();
    }
}
