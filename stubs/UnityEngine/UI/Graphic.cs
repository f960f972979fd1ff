// Stand-in for UnityEngine.UI's graphics (Unity UI): Graphic, Image, RawImage, Text and the Sprite they show.
// Nothing is drawn; each keeps what it was given (colour, sprite, texture, fill, text) for the log and the tests.
using System.Collections;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => (RectTransform)transform;

        public virtual void SetNativeSize() { }

        /// <summary>Fades the colour's alpha to alpha over duration seconds.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (duration <= 0f || !gameObject.activeInHierarchy) { color = new Color(color.r, color.g, color.b, alpha); return; }
            MonoBehaviour host = GetComponent<MonoBehaviour>() ?? gameObject.AddComponent<Fader>();
            host.StartCoroutine(Fade(alpha, duration, ignoreTimeScale));
        }

        IEnumerator Fade(float alpha, float duration, bool ignoreTimeScale)
        {
            float from = color.a, passed = 0f;
            while (passed < duration)
            {
                passed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                color = new Color(color.r, color.g, color.b, Mathf.Lerp(from, alpha, passed / duration));
                yield return null;
            }
        }

        sealed class Fader : MonoBehaviour { }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;

        public override void SetNativeSize()
        {
            if (sprite?.texture != null) rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;

        /// <summary>Without fonts, a character is taken as half the font size wide.</summary>
        public float preferredWidth => (text ?? "").Length * fontSize * 0.5f;
    }
}
