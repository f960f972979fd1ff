/*
 * Equips a role with a hair item chosen by shape and tints it with a colour preset by painting
 * once through a makeup paint kit. SetRoleHair looks up the item. When the dress system returns
 * the model set, it runs Init, then SetPaintData, then a single Paint at the UV centre. Init
 * builds the kit on the first renderer's material and loads that shape's pattern texture.
 * PaintPixel is installed as the kit's per-pixel function and reads BrushSharpness and
 * m_PaintingData, so Init and SetPaintData must both run before any Paint.
 */
using UnityEngine;
using ZenmeNia;
using Game;

public class HairPaintTool
{

    protected TallenorMakeupPaintKit m_PaintKit;
    /// <summary>
    /// Multiplier applied to brush alpha in PaintPixel before it is clamped to 0..1.
    /// </summary>
    public float BrushSharpness
    {
        get;
        set;
    }
    /// <summary>
    /// Reads only the x component; setting 512 makes Size (512,512,512) and PointMaxSpacing half of
    /// that, (256,256,256).
    /// </summary>
    public float BrushSize
    {
        get
        {
            return m_PaintKit.CurrentBrush.Size.x;
        }
        set
        {
            m_PaintKit.CurrentBrush.Size = Vector3.one * value;
            m_PaintKit.CurrentBrush.PointMaxSpacing = m_PaintKit.CurrentBrush.Size / 2;
        }
    }


    private Texture2D m_PatternTexture;
    private HairPaintingData m_PaintingData;

    private TallenorRoleEntity m_RoleControl;


    static public void SetHair(TallenorRoleEntity role , int shapeIndex, int colorIndex)
    {
        HairPaintTool tool = new HairPaintTool();
        tool.SetRoleHair(role, shapeIndex, colorIndex);
    }


    public void SetRoleHair(TallenorRoleEntity role, int shapeIndex ,int  colorIndex)
    {
        m_RoleControl = role;
        var assetCtrl = TallenorRoot.GetInstance<TallenorAssetControl>();
        TallenorDressCategoryHolder holder = assetCtrl.ConfigHolder.GetCategoryHolder("hair");
        // shapeIndex is 1-based: shape 1 reads itemHolders[0].
        TallenorDressItemHolder item_data = holder.itemHolders[shapeIndex - 1];
        role.Dress.AddDressItem(item_data.id, (modelSet) =>
            {
                Init(modelSet.ItemRenderers[0], shapeIndex);
                var data = HairColorData.Instance.GetPaintData(colorIndex);
                SetPaintData(data);
                m_PaintKit.Paint(new Vector2(0.5f, 0.5f));
         
            });
    }



    public void SetPaintData(HairPaintingData data)
    {
        // Skips reapplying when the same preset object is passed again; the first call always
        // applies because m_PaintingData starts null.
        if (m_PaintingData != null && m_PaintingData == data)
        {
            return;
        }
        m_PaintingData = data;
        m_PaintKit.ApplyToTarget();
    }

    public void Init(SkinnedMeshRenderer meshRenderer ,int hair_index)
    {
        InitPaintKit(meshRenderer.material);
    

        // D3 pads the index to three digits, so shape 7 loads girl_hair_007.
        string resPath = string.Format("role/hair/common/textures/girl_hair_{0:D3}",hair_index);
        Texture2D newTex = Resources.Load<Texture2D>(resPath);
        
        if (newTex != m_PatternTexture)
        {
            Resources.UnloadUnusedAssets();
            m_PatternTexture = newTex;
            m_PaintKit.CurrentPattern = new TallenorMakeupPattern(m_PatternTexture, TallenorMakeupPattern.FillMode.CanvasArea);
        }
    }
    private void InitPaintKit(Material TargetMaterial)
    {
        m_PaintKit = new TallenorMakeupPaintKit(TargetMaterial);
        m_PaintKit.CurrentBrush = new TallenorMakeupBrush(Texture2D.whiteTexture);
        m_PaintKit.CurrentPaintMask = new TallenorMakeupMask(Texture2D.whiteTexture);
        m_PaintKit.PaintPixelFunc = PaintPixel;
        BrushSharpness = 1f;
        m_PaintKit.SetCurrentCanvasLayer(0);
        BrushSize = 512f;

        // The last assignment wins, so painting runs with sharpness 2.31.
        BrushSharpness = 2.31f;
    }

    private Color32 PaintPixel(Color32 pLayerColor, byte pMaskAlpha, byte pBrushAlpha, Color32 pBrushMixColor, Color32 pPatternColor)
    {
        // A zero mask value leaves the canvas pixel untouched.
        if (pMaskAlpha == 0)
        {
            return pLayerColor;
        }

        // With sharpness 2.31, brush alpha 100 becomes 100/255×2.31≈0.906, i.e. 231; any brush
        // alpha from 111 up saturates to 255.
        float f = (pBrushAlpha / 255f);
        f *= BrushSharpness;
        f = Mathf.Clamp01(f);
        pBrushAlpha = (byte)(f * 255);

        if (pBrushAlpha == 0)
        {
            return pLayerColor;
        }

        // The hue is divided by 359 to fit 0..1, and the pattern's own alpha is restored
        // afterwards so recolouring never changes coverage.
        if (m_PaintingData.replaceHue)
        {
            var tempAlpha = pPatternColor.a;
            pPatternColor = TallenorColorBlend.ReplaceHue(pPatternColor, m_PaintingData.hue / 359f, m_PaintingData.saturationFix, m_PaintingData.lightFix);
            pPatternColor.a = tempAlpha;
        }

        // Alpha accumulates across strokes but is capped at the pattern's alpha; summing in an int
        // keeps it from wrapping past 255.
        int pTargetAlpha = pLayerColor.a + pBrushAlpha;
        if (pTargetAlpha > pPatternColor.a)
        {
            pTargetAlpha = pPatternColor.a;
        }

        // Overlay blend with the pattern as base: pattern 100 with brush 255 gives
        // 2×100×255/255=200, and pattern 200 with brush 0 gives 255−2×55×255/255=145. The layer's
        // previous RGB is discarded.
        pLayerColor.r = (byte)((pPatternColor.r < 128) ? (2 * pPatternColor.r * pBrushMixColor.r / 255) : (255 - 2 * (255 - pPatternColor.r) * (255 - pBrushMixColor.r) / 255));
        pLayerColor.g = (byte)((pPatternColor.g < 128) ? (2 * pPatternColor.g * pBrushMixColor.g / 255) : (255 - 2 * (255 - pPatternColor.g) * (255 - pBrushMixColor.g) / 255));
        pLayerColor.b = (byte)((pPatternColor.b < 128) ? (2 * pPatternColor.b * pBrushMixColor.b / 255) : (255 - 2 * (255 - pPatternColor.b) * (255 - pBrushMixColor.b) / 255));
        pLayerColor.a = (byte)pTargetAlpha;

        return pLayerColor;
    }
}
