using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Paints on a material's texture. It keeps canvas layers of the texture's size (256 x 256
	/// when there is none yet); Paint strokes the current brush over the current layer, and the
	/// layers, laid over the texture the material had, become the material's texture. By default
	/// a stamp blends the pattern colour (mixed with the brush colour) in by the brush and mask
	/// alpha; PaintPixelFunc replaces that blend.
	/// </summary>
	public class TallenorMakeupPaintKit
	{
		private readonly Material m_Target;
		private readonly string m_Property;
		private readonly Texture2D m_Base;
		private readonly List<Texture2D> m_Layers = new List<Texture2D>();
		private readonly Texture2D m_Output;
		private int m_CurrentLayer;
		private Vector2? m_LastStrokePoint;

		public TallenorMakeupBrush CurrentBrush;
		public TallenorMakeupMask CurrentPaintMask;
		public TallenorMakeupPattern CurrentPattern;

		/// <summary>
		/// (layer colour, mask alpha, brush alpha, brush mix colour, pattern colour) to the new
		/// layer colour.
		/// </summary>
		public Func<Color32, byte, byte, Color32, Color32, Color32> PaintPixelFunc;

		public TallenorMakeupPaintKit(Material target, string property = "_MainTex")
		{
			m_Target = target;
			m_Property = property;
			m_Base = target.GetTexture(property) as Texture2D;
			int width = m_Base != null && m_Base.width > 1 ? m_Base.width : 256;
			int height = m_Base != null && m_Base.height > 1 ? m_Base.height : 256;
			m_Output = new Texture2D(width, height) { name = property + " (painted)" };
			SetCurrentCanvasLayer(0);
		}

		public Texture2D CurrentCanvas
		{
			get { return m_Layers[m_CurrentLayer]; }
		}

		public void SetCurrentCanvasLayer(int layer)
		{
			while (m_Layers.Count <= layer)
				m_Layers.Add(new Texture2D(m_Output.width, m_Output.height) { name = "canvas " + m_Layers.Count });
			m_CurrentLayer = layer;
		}

		private static Color32 Sample(Texture2D texture, float u, float v, Color32 missing)
		{
			if (texture == null)
				return missing;
			return texture.GetPixel(Mathf.FloorToInt(Mathf.Clamp01(u) * (texture.width - 1) + 0.5f), Mathf.FloorToInt(Mathf.Clamp01(v) * (texture.height - 1) + 0.5f));
		}

		/// <summary>
		/// Stamps the brush, centred on the canvas position uv (0 to 1 each way). Within a stroke the
		/// way from the stroke's last point is stamped too, the stamps at most the brush's
		/// PointMaxSpacing (canvas pixels) apart.
		/// </summary>
		public void Paint(Vector2 uv)
		{
			if (m_LastStrokePoint.HasValue)
			{
				Vector2 from = m_LastStrokePoint.Value;
				Vector2 pixels = new Vector2((uv.x - from.x) * m_Output.width, (uv.y - from.y) * m_Output.height);
				int steps = Mathf.CeilToInt(pixels.magnitude / Mathf.Max(1f, CurrentBrush.PointMaxSpacing.x));
				for (int i = 1; i < steps; i++)
					Stamp(Vector2.Lerp(from, uv, (float)i / steps));
			}
			Stamp(uv);
			m_LastStrokePoint = uv;
			ApplyToTarget();
		}

		/// <summary>
		/// The stroke ends: the next paint starts a new one.
		/// </summary>
		public void EndStroke()
		{
			m_LastStrokePoint = null;
		}

		private void Stamp(Vector2 uv)
		{
			Texture2D canvas = CurrentCanvas;
			int w = canvas.width, h = canvas.height;
			int bw = Mathf.Max(1, Mathf.RoundToInt(CurrentBrush.Size.x)), bh = Mathf.Max(1, Mathf.RoundToInt(CurrentBrush.Size.y));
			int x0 = Mathf.RoundToInt(uv.x * w) - bw / 2, y0 = Mathf.RoundToInt(uv.y * h) - bh / 2;
			Color32 white = new Color32(255, 255, 255, 255);
			Color32 mix = CurrentBrush.MixColor;
			for (int y = Mathf.Max(0, y0); y < Mathf.Min(h, y0 + bh); y++)
			{
				for (int x = Mathf.Max(0, x0); x < Mathf.Min(w, x0 + bw); x++)
				{
					float bu = (x - x0 + 0.5f) / bw, bv = (y - y0 + 0.5f) / bh;
					float cu = (x + 0.5f) / w, cv = (y + 0.5f) / h;
					byte brushAlpha = Sample(CurrentBrush.Texture, bu, bv, white).a;
					byte maskAlpha = CurrentPaintMask != null ? Sample(CurrentPaintMask.Texture, cu, cv, white).a : (byte)255;
					Color32 pattern = CurrentPattern == null ? white
						: CurrentPattern.Fill == TallenorMakeupPattern.FillMode.CanvasArea ? Sample(CurrentPattern.Texture, cu, cv, white)
						: Sample(CurrentPattern.Texture, bu, bv, white);
					Color32 layer = canvas.GetPixel(x, y);
					canvas.SetPixel(x, y, PaintPixelFunc != null ? PaintPixelFunc(layer, maskAlpha, brushAlpha, mix, pattern) : Blend(layer, maskAlpha, brushAlpha, mix, pattern));
				}
			}
		}

		private static Color32 Blend(Color32 layer, byte maskAlpha, byte brushAlpha, Color32 mix, Color32 pattern)
		{
			float a = brushAlpha / 255f * (maskAlpha / 255f);
			if (a <= 0f)
				return layer;
			Color paint = (Color)pattern * (Color)mix;
			Color under = layer;
			Color result = Color.Lerp(under, paint, a);
			result.a = Mathf.Max(under.a, a * paint.a);
			return result;
		}

		/// <summary>
		/// Wipes the current layer.
		/// </summary>
		public void ClearCurrentCanvas()
		{
			CurrentCanvas.SetPixels(new Color[CurrentCanvas.width * CurrentCanvas.height]);
			ApplyToTarget();
		}

		/// <summary>
		/// Wipes every layer.
		/// </summary>
		public void ClearAllCanvases()
		{
			foreach (Texture2D layer in m_Layers)
				layer.SetPixels(new Color[layer.width * layer.height]);
			ApplyToTarget();
		}

		/// <summary>
		/// Lays the layers over the texture the material had and gives the material the result.
		/// </summary>
		public void ApplyToTarget()
		{
			int w = m_Output.width, h = m_Output.height;
			Color[] pixels = new Color[w * h];
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					Color c = m_Base != null ? m_Base.GetPixel(x * m_Base.width / w, y * m_Base.height / h) : Color.clear;
					foreach (Texture2D layer in m_Layers)
					{
						Color top = layer.GetPixel(x, y);
						c = Color.Lerp(c, top, top.a);
						c.a = Mathf.Max(c.a, top.a);
					}
					pixels[y * w + x] = c;
				}
			}
			m_Output.SetPixels(pixels);
			m_Output.Apply();
			m_Target.SetTexture(m_Property, m_Output);
		}
	}
}
