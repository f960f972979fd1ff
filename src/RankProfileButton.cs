/*
 * A button that runs an assignable callback when clicked, if one is set.
 */
using System;
using ZenmeNia;

public class RankProfileButton : TallenorUINormalButton
{
    public Action OnClickAction;

	public RankProfileButton ()
	{
	}

	protected override void OnClick ()
	{
		if (OnClickAction != null) {
			OnClickAction ();
		}
	}
}
