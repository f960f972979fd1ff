/*
 * Extension helpers for a UI Image's alpha and sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public static class ImageExtensions
{
    public static void SetAlpha(this Image _this, float alpha)
    {
        // Color is a struct, so it is copied, changed and written back.
        Color color = _this.color;
        color.a = alpha;
        _this.color = color;
    }

    /// <summary>
    /// Shows the sprite at that path (TallenorSprite.SetSprite).
    /// </summary>
    public static void SetSprite(this Image _this, string path)
    {
        ZenmeNia.TallenorSprite.SetSprite(_this, path);
    }
}
