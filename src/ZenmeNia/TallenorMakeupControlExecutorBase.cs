namespace ZenmeNia
{
	/// <summary>
	/// Applies one paint layer's makeup: a painted layer has a paint kit on its texture; a layer
	/// whose items are worn (eyebrow, eye colour) has none.
	/// </summary>
	public class TallenorMakeupControlExecutorBase
	{
		public TallenorMakeupControlExecutorBase(TallenorMakeupPaintKit paintKit)
		{
			PaintKit = paintKit;
		}

		public TallenorMakeupPaintKit PaintKit { get; private set; }

		/// <summary>
		/// Wipes the paint of the current canvas layer.
		/// </summary>
		public void ClearPatting()
		{
			if (PaintKit != null)
				PaintKit.ClearCurrentCanvas();
		}

		/// <summary>
		/// Wipes all of its paint.
		/// </summary>
		public void Clear()
		{
			if (PaintKit != null)
				PaintKit.ClearAllCanvases();
		}
	}
}
