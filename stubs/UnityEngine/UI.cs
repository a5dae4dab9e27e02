// Stand-in for the Unity engine: UI components.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text = string.Empty;
}

public class Image : Component
{
    public Color color = Color.white;
    public Sprite sprite;
    public Vector2 sizeDelta;

    public void SetNativeSize()
    {
        // A null sprite throws in this stub, unlike Unity, which does nothing.
        sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
    }
}
