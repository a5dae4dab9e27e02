/*
 * Sets a SpriteRenderer's sprite when the object wakes. It prefers a texture named logo from
 * Resources and otherwise uses the texture assigned in the inspector. A static helper reads an
 * image file from disk into a new texture.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ChangeLogo : MonoBehaviour
{
    public SpriteRenderer LogoSpr;
    Texture2D _tempTexture2d;
    public Texture2D _tempTexture3d;
    Sprite _tempSprite;
    byte numOfType;

    void Awake()
    {
        Debug.Log(Application.dataPath);

        _tempTexture2d = Resources.Load<Texture2D>("logo");
        if (_tempTexture2d != null)
        {
            // Pixels per unit of 1 makes each texel one world unit, so a 512-pixel-wide logo spans
            // 512 units around a centred pivot.
            Rect rec = new Rect(0, 0, _tempTexture2d.width, _tempTexture2d.height);
            LogoSpr.sprite = Sprite.Create(_tempTexture2d, rec, new Vector2(0.5f, 0.5f), 1);
        }
        else
        {
            Rect rec = new Rect(0, 0, _tempTexture3d.width, _tempTexture3d.height);
            LogoSpr.sprite = Sprite.Create(_tempTexture3d, rec, new Vector2(0.5f, 0.5f), 1);
        }
    }

    private void LateUpdate()
    {

    }

    public static Texture2D LoadPNG(string filePath)
    {
        Texture2D tex = null;
        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            // The 2x2 size is only a start; LoadImage resizes the texture to the decoded image. A
            // missing file returns null.
            tex = new Texture2D(2, 2); tex.LoadImage(fileData);
        }
        return tex;
    }
}
