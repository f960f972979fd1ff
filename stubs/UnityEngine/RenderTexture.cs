// Stand-in for UnityEngine.Texture and RenderTexture (Unity engine): sizes only; nothing is drawn into them.
namespace UnityEngine
{
    public enum RenderTextureFormat { ARGB32, Depth, Default }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; }
        public RenderTextureFormat format { get; }
        public int antiAliasing { get; set; } = 1;
        public bool IsCreated() => m_Created;
        /// <summary>
        /// Only sets the flag that IsCreated reads; Unity's Create makes the texture on the
        /// graphics device.
        /// </summary>
        public bool Create() => m_Created = true;
        bool m_Created;
    }
}
