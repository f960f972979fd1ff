/*
 * Base for draggable salon tools, adding a drag-enable flag, a finished flag and references to the
 * current role and a guide. Start caches roleControl.CurRole, so injection must be done before
 * Start.
 */
using UnityEngine;
using ZenmeNia;
using UnityEngine.UI;

public class HairSalonBaseItem : TallenorUIDragButton
{
    public RectTransform Trigger;

    [SerializeField]
    protected bool m_EnableDrag = true;

    protected float dragRoatationZ;
    protected bool m_Finished;

    protected TallenorRoleEntity m_Role;

    protected HairsalonGuideControl m_GuideControl;

    [Inject]
    public TallenorRoleControl roleControl { get; set; }

    protected override void Start()
    {
        base.Start();

        m_Role = this.roleControl.CurRole;
    }

    public bool enableDrag
    {
        get { return m_EnableDrag; }
        set { m_EnableDrag = value; }
    }

    /// <summary>
    /// The shower view calls m_GuideControl without a null check when a drag starts, so this must
    /// be set first.
    /// </summary>
    public void SetGuide(HairsalonGuideControl guide)
    {
        m_GuideControl = guide;
    }
}
