using System.Collections.Generic;
using TabTale;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Applies makeup to the role. Init makes an executor for each paint layer of the scene's
	/// categories (a paint kit on the head's or the eyelashes' texture, or none for worn items).
	/// A paint signal paints the current item where the screen position meets the face (or the
	/// eyelashes), at the hit point's texture coordinates; the paint-end signal ends the stroke,
	/// which counts (PlayPaintEndEffect) unless its paint never met the face; the clear signal
	/// wipes a category.
	/// </summary>
	public class TallenorMakeupControl : GameView
	{
		[Inject]
		public ITallenorMakeupData makeupData { get; set; }

		[Inject]
		public TallenorMakeupPaintSignal paintSignal { get; set; }

		[Inject]
		public TallenorMakeupPaintEndSignal paintEndSignal { get; set; }

		[Inject]
		public MakeupClearSignal clearSignal { get; set; }

		public List<string> m_MakeupHistory = new List<string>();
		protected TallenorMakeupItemData m_CurrItemData;
		protected TallenorMakeupCategoryData m_CurrCategoryData;
		protected TallenorMakeupControlExecutorBase m_CurrControlExecutor;
		protected Dictionary<TallenorMakeupPaintLayer, TallenorMakeupControlExecutorBase> ControlExecutorDic = new Dictionary<TallenorMakeupPaintLayer, TallenorMakeupControlExecutorBase>();

		private MeshCollider m_HeadCollider;
		private MeshCollider m_EyelashCollider;
		// Whether the stroke asked to paint, and whether any of it met the face. Worn items (eye
		// styles) do not paint.
		private bool m_StrokeAsked;
		private bool m_StrokePainted;

		protected override void AddListeners()
		{
			base.AddListeners();
			paintSignal.AddListener(OnPaint);
			paintEndSignal.AddListener(OnPaintEnd);
			clearSignal.AddListener(OnClearSignal);
		}

		protected override void RemoveListeners()
		{
			paintSignal.RemoveListener(OnPaint);
			paintEndSignal.RemoveListener(OnPaintEnd);
			clearSignal.RemoveListener(OnClearSignal);
			base.RemoveListeners();
		}

		public virtual void Init(TallenorRoleBody roleBody)
		{
			SkinnedMeshRenderer head = roleBody.GetRenderer(TallenorRoleRendererID.Head);
			SkinnedMeshRenderer eyelash = roleBody.GetRenderer(TallenorRoleRendererID.Eyelash);
			m_HeadCollider = BakeCollider(head);
			m_EyelashCollider = BakeCollider(eyelash);
			foreach (TallenorMakeupCategoryData category in makeupData.GetCategoryList())
			{
				if (ControlExecutorDic.ContainsKey(category.PaintLayer))
					continue;
				TallenorMakeupPaintKit kit = null;
				if (category.PaintData is TallenorMakeupCategoryPaintData_PaintTexture)
				{
					SkinnedMeshRenderer target = category.PaintLayer == TallenorMakeupPaintLayer.EyeLash ? eyelash : head;
					string property = makeupData.GetMaterialProperty(category.PaintLayer);
					kit = new TallenorMakeupPaintKit(target.material, string.IsNullOrEmpty(property) ? "_MainTex" : property);
				}
				ControlExecutorDic.Add(category.PaintLayer, new TallenorMakeupControlExecutorBase(kit));
			}
		}

		private static MeshCollider BakeCollider(SkinnedMeshRenderer renderer)
		{
			MeshCollider collider = renderer.GetComponent<MeshCollider>();
			if (collider != null)
				return collider;
			collider = renderer.gameObject.AddComponent<MeshCollider>();
			Mesh mesh = new Mesh();
			renderer.BakeMesh(mesh);
			collider.sharedMesh = mesh;
			return collider;
		}

		/// <summary>
		/// The category whose items are shown; its executor paints on the category's canvas layer,
		/// with its brush and mask.
		/// </summary>
		public void SetCategoryData(TallenorMakeupCategoryData categoryData)
		{
			m_CurrCategoryData = categoryData;
			if (categoryData == null || !ControlExecutorDic.TryGetValue(categoryData.PaintLayer, out m_CurrControlExecutor))
				return;
			TallenorMakeupCategoryPaintData_PaintTexture paint = categoryData.PaintData as TallenorMakeupCategoryPaintData_PaintTexture;
			if (paint == null || m_CurrControlExecutor.PaintKit == null)
				return;
			TallenorMakeupPaintKit kit = m_CurrControlExecutor.PaintKit;
			kit.SetCurrentCanvasLayer(paint.paintLayerId);
			kit.CurrentBrush = new TallenorMakeupBrush(Resources.Load<Texture2D>(paint.paintBrushPath));
			kit.CurrentBrush.Size = new Vector3(paint.BrushSize.x, paint.BrushSize.y, 1f);
			kit.CurrentPaintMask = string.IsNullOrEmpty(paint.paintMaskPath) ? null : new TallenorMakeupMask(Resources.Load<Texture2D>(paint.paintMaskPath));
		}

		/// <summary>
		/// The item that paints: its texture gives the colours.
		/// </summary>
		public void SetItemData(TallenorMakeupItemData itemData)
		{
			m_CurrItemData = itemData;
			if (m_CurrCategoryData == null || m_CurrCategoryData.Category != itemData.Category)
				SetCategoryData(makeupData.GetCategoryData(itemData.Category));
			if (m_CurrControlExecutor != null && m_CurrControlExecutor.PaintKit != null)
				m_CurrControlExecutor.PaintKit.CurrentPattern = new TallenorMakeupPattern(Resources.Load<Texture2D>(itemData.m_TexturePath), TallenorMakeupPattern.FillMode.BrushArea);
		}

		private void OnPaint(Vector2 screenPos, TallenorMakeupCategory category)
		{
			if (m_CurrItemData == null || m_CurrItemData.Category != category || m_CurrControlExecutor == null || m_CurrControlExecutor.PaintKit == null)
				return;
			MeshCollider target = category == TallenorMakeupCategory.Eyelash ? m_EyelashCollider : m_HeadCollider;
			RaycastHit hit;
			m_StrokeAsked = true;
			if (target == null || !target.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit, float.PositiveInfinity))
				return;
			m_CurrControlExecutor.PaintKit.Paint(hit.textureCoord);
			m_StrokePainted = true;
			PlayPaintEffect();
		}

		private void OnPaintEnd(TallenorMakeupCategory category)
		{
			if (m_CurrControlExecutor != null && m_CurrControlExecutor.PaintKit != null)
				m_CurrControlExecutor.PaintKit.EndStroke();
			if (m_CurrItemData != null && m_CurrItemData.Category == category && (m_StrokePainted || !m_StrokeAsked))
				PlayPaintEndEffect();
			m_StrokeAsked = m_StrokePainted = false;
		}

		private void OnClearSignal(TallenorMakeupCategory category)
		{
			if (m_CurrCategoryData == null || m_CurrCategoryData.Category != category)
				SetCategoryData(makeupData.GetCategoryData(category));
			OnClear(category);
		}

		/// <summary>
		/// A stroke painted.
		/// </summary>
		public virtual void PlayPaintEffect()
		{
		}

		/// <summary>
		/// A stroke ended.
		/// </summary>
		public virtual void PlayPaintEndEffect()
		{
		}

		/// <summary>
		/// The face changed by other means than a stroke.
		/// </summary>
		protected virtual void PlayFaceEffect()
		{
		}

		/// <summary>
		/// Wipes the category's paint.
		/// </summary>
		protected virtual void OnClear(TallenorMakeupCategory category)
		{
			if (m_CurrControlExecutor != null)
				m_CurrControlExecutor.ClearPatting();
		}
	}
}
