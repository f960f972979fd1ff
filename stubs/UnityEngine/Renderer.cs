// Stand-in for UnityEngine.Renderer and Material (Unity engine): nothing is drawn; a material keeps its colours
// and textures by property name, so that the code that reads them back finds what was set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public Color GetColor(string name) => m_Colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetColor(string name, Color value) => m_Colors[name] = value;
        public Texture GetTexture(string name) => m_Textures.TryGetValue(name, out Texture t) ? t : null;
        public void SetTexture(string name, Texture value) => m_Textures[name] = value;
    }

    public class Renderer : Component
    {
        Material m_Material;

        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material
        {
            get => m_Material ??= new Material { name = name + " (Instance)" };
            set => m_Material = value;
        }

        public bool enabled { get; set; } = true;
    }
}
