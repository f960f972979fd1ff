/*
 * Drives one makeup item in a scrolling list, which the player can tap or drag like a brush onto
 * the face. Create loads the prefab; InitInfo then sets the icons and builds lock, price and
 * tracking-key data, which GameButtonStateControl takes over. While the item is not purchased,
 * taps and drag starts go to the state control's Work instead. Eyebrow and eyecolor items are
 * applied through the click signal, on a tap or once per drag when the brush touches the eye
 * collider. Other categories send a paint signal with a screen position on each drag move. Drag
 * end sends a paint-end signal and updates contest state in gldControl.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenmeNia;
using System.Collections.Generic;

namespace Game
{
    public class MakeupItemButton : TallenorScrollDragButton
    {
        #region SerializeField
        //Image
        [SerializeField] private Image[] m_Icons;
        //GameObject
        [SerializeField] private GameObject m_Selected;
        #endregion SerializeField

        #region Variable
        /// <summary>
        /// Gates the eye-collider click to one dispatch per drag; OnStartDarg sets it back to true.
        /// </summary>
        private bool OneSignal = true;
        private Vector3 m_TargetScale;
        /// <summary>
        /// Copied from the lock data built in GetButtonStateData and reused for contest updates
        /// after use.
        /// </summary>
        public TallenorLockType m_LockType;
        protected GameButtonStateControl m_StateControl;
        #endregion Variable

        #region Prepare
        [Inject]
        public TallenorDressStateModel dressStateModel { get; set; }
        [Inject]
        public MakeupItemClickSignal makeupItemClickSignal { get; set; }
        [Inject]
        public GameGlobalData gameGlobalData { get; set; }
        [Inject]
        public GameGLDControl gldControl { get; set; }
        [Inject]
        public MakeupItemDragStartSignal m_DragStartSignal { get; set; }
        [Inject]
        public TallenorMakeupPaintSignal makeupPaintSignal { get; set; }
        [Inject]
        public TallenorMakeupPaintEndSignal makeupPaintEndSignal { get; set; }
        protected TallenorMakeupItemData m_ItemData;
        #endregion Prepare
        public TallenorMakeupItemData MakeupItemData
        {
            get { return m_ItemData; }
        }

        [SerializeField]
        protected Transform m_PaintTrans;
        [SerializeField]
        protected Transform m_MoveTrans;
        [SerializeField]
        protected Transform m_NormalTrans;

        [SerializeField]
        private Transform m_DragBrush;

        /// <summary>
        /// Kept from the drag start, so OnMoveBackFinish can restore the brush's resting pose.
        /// </summary>
        private Vector3 m_StartEulerAngles;

        public GameButtonStateControl StateControl
        {
            get { return m_StateControl; }
        }

        #region MonoBehaviour
        public string GetFlurryKey()
        {
            // Category name plus the one-based index padded to three digits, e.g. Eyebrow at index
            // 4 gives "Eyebrow_005"; also used as the object name and item id.
            return string.Format("{0}_{1:D3}", m_ItemData.Category.ToString(), m_ItemData.m_Index + 1);
        }

        protected override void Start()
        {
            base.Start();
            // Records the resting scale of the dragged transform, so OnMoveBackFinish can reapply
            // it.
            m_TargetScale = m_DragTrans.localScale;
        }
        #endregion MonoBehaviour
        #region Init
        public static MakeupItemButton Create(string prefabsPath, Transform parent)
        {
            return TallenorLoad.Instantiate<MakeupItemButton>(prefabsPath, parent);
        }

        public void InitInfo(TallenorMakeupItemData data)
        {
            m_ItemData = data;
            Init();
        }

        protected virtual void Init()
        {
            this.name = GetFlurryKey();
            // m_ItemData.m_IconPaths must have at least as many entries as m_Icons, since each
            // icon slot reads the path at the same index.
            for (int i = 0; i < m_Icons.Length; i++)
            {
                TallenorSprite.SetSprite(m_Icons[i], m_ItemData.m_IconPaths[i], false);
            }
            InitStatusControl();
        }

        protected void InitStatusControl()
        {
            // Looked up only once and then cached; without a state control the item never builds
            // lock data and is treated as usable in OnClick and OnStartDarg.
            if (m_StateControl == null)
            {
                m_StateControl = GetComponentInChildren<GameButtonStateControl>();
            }
            if (m_StateControl == null)
            {
                return;
            }

            var stateData = GetButtonStateData();

            m_StateControl.InitState(stateData, dressStateModel);
            m_StateControl.OnReleased = OnClick;
        }

        TallenorLockableItemData GetButtonStateData()
        {
            List<int[]> priceList = new List<int[]>
            {
                new int[]{ 120,100,180},
                new int[]{100,180,120},
                new int[]{180,120,100}
            };

            TallenorLockableItemData data = new TallenorLockableItemData();

            data.itemId = GetFlurryKey();
            // Index picks a cell of the 3x3 table: x is index mod 3 and y is (index / 3) mod 3.
            // For example, index 4 gives x = 1 and y = 1, a price of 180, and outside the B
            // version an RV lock, because x also picks the lock type.
            int x = m_ItemData.m_Index % 3;
            int y = (m_ItemData.m_Index / 3) % 3;
            data.price = priceList[x][y];
            if (GameGlobalData.IsBVersion)
            {
                //Adfree 赠送全部item
                data.storeProductId = TallenorStoreID.NoAds;
                // In the B version, items are never locked; only the price and product id are set.
                data.lockType = TallenorLockType.Non;
            }
            else
            {
                data.storeProductId = TallenorStoreID.AllItems;
                // Outside the B version the lock repeats every three items: Non, RV, IAP.
                switch (x)
                {
                    case 0:
                        data.lockType = TallenorLockType.Non;
                        break;
                    case 1:
                        data.lockType = TallenorLockType.RV;
                        break;
                    default:
                        data.lockType = TallenorLockType.IAP;
                        break;
                }
            }

            if (m_ItemData.Category == TallenorMakeupCategory.Eyebrow ||
                m_ItemData.Category == TallenorMakeupCategory.Eyecolor ||
                m_ItemData.Category == TallenorMakeupCategory.Eyelash)
            {
                // The first eyebrow, eyecolor or eyelash item has price 0, whatever the table
                // gives.
                if (m_ItemData.m_Index == 0)
                {
                    data.price = 0;
                }
            }

            // Prefixes the scene tag, e.g. "Glitter_Eyebrow_005". In other scenes the tag is null,
            // which string.Format writes as empty, giving "_Eyebrow_005".
            data.flurryKey = string.Format("{0}_{1}", SwitchSceneName(), data.itemId);

            m_LockType = data.lockType;
            return data;
        }

        private string SwitchSceneName()
        {
            switch (gameGlobalData.CurSceneID)
            {
                case TallenorSceneID.MakeupEyes:
                    return "Glitter";
                case TallenorSceneID.MakeupFace:
                    return "Kisses";
                default:
                    return null;
            }
        }

        #endregion Init
        #region Override Functions
        protected override void OnClick()
        {
            
            // The base click runs before the lock check, so it runs even for locked items.
            base.OnClick();

            if (m_StateControl != null && !m_StateControl.IsPurchased)
            {
                m_StateControl.Work();
                return;
            }

            // Only eyebrow and eyecolor are applied by a plain tap; other categories take effect
            // only through dragging.
            if (MakeupItemData.Category == TallenorMakeupCategory.Eyebrow ||
                MakeupItemData.Category == TallenorMakeupCategory.Eyecolor)
            {
                makeupItemClickSignal.Dispatch(this);
                UpdateStylingItemContestPlaceChanceState(m_LockType);
            }
        }

        protected override void OnStartDarg()
        {

            // A locked item ends the drag at once. Passing null means base.OnCCDragEnd must accept
            // null; nothing was painted, so the paint-end and contest updates do not run.
            if (m_StateControl != null && !m_StateControl.IsPurchased)
            {
                m_StateControl.Work();
                base.OnCCDragEnd(null);
                return;
            }
            // Re-arms the single eye-collider dispatch for this new drag.
            OneSignal = true;
            base.OnStartDarg();
            m_DragStartSignal.Dispatch(this);
            // The brush takes its in-use pose from m_MoveTrans while dragged.
            m_DragBrush.transform.localPosition = m_MoveTrans.localPosition;
            m_DragBrush.transform.localEulerAngles = m_MoveTrans.localEulerAngles;
        }

        protected override void OnCCDragMove(PointerEventData eventData)
        {
            base.OnCCDragMove(eventData);
            if (!m_InDrag) return;
            // Paint work runs only while the move is the default drag type and not some other kind
            // of motion.
            if (m_DefaultDragType != CurMoveType) return;
            // Converts the paint tip's world position into screen space through the UI camera,
            // giving the point the paint signal carries.
            Vector2 updatePos = TallenorMainController.UICamera.WorldToScreenPoint(m_PaintTrans.position);
            if (MakeupItemData.Category == TallenorMakeupCategory.Eyebrow || MakeupItemData.Category == TallenorMakeupCategory.Eyecolor)
            {
                if (!OneSignal) return;
                // Eyebrow and eyecolor apply whole: one click dispatch once the brush reaches the
                // eye collider, then nothing more this drag.
                if (MakeupClearTool.IsTouchCollider(MakeupClearTag.Eye))
                {
                    makeupItemClickSignal.Dispatch(this);
                    OneSignal = false;
                }
            }
            else
            {
                // Other categories are painted continuously, with one signal per move event at the
                // tip's screen position.
                makeupPaintSignal.Dispatch(updatePos, m_ItemData.Category);
            }

        }

        protected override void OnCCDragEnd(PointerEventData eventData)
        {
            base.OnCCDragEnd(eventData);
            // Sent on every drag end of an unlocked item.
            makeupPaintEndSignal.Dispatch(m_ItemData.Category);
            UpdateStylingItemContestPlaceChanceState(m_LockType);
        }

        protected override void OnMoveBackFinish()
        {
            base.OnMoveBackFinish();
            // After the return move, the brush goes back to the m_NormalTrans pose and the dragged
            // transform to its resting scale.
            m_DragBrush.transform.localPosition = m_NormalTrans.localPosition;
            m_DragBrush.transform.localEulerAngles = m_NormalTrans.localEulerAngles;
            m_DragTrans.localScale = m_TargetScale;
        }
        #endregion Override Functions

        public void SetSelected()
        {
            // Does nothing when no highlight object is assigned.
            if (m_Selected == null) return;

            m_Selected.gameObject.SetActive(true);
        }

        public void SetUnselected()
        {
            if (m_Selected == null) return;

            m_Selected.gameObject.SetActive(false);
        }

        /// <summary>
        /// RV and IAP items also set their matching usage flag; the change-styling-item flag is set
        /// for every lock type.
        /// </summary>
        private void UpdateStylingItemContestPlaceChanceState(TallenorLockType lockType)
        {
            switch (lockType)
            {
                case TallenorLockType.RV:
                    gldControl.StateUnit.UpdateContestPlaceChanceState(GameGLDContestPlaceChanceType.UsingRV, true);
                    break;
                case TallenorLockType.IAP:
                    gldControl.StateUnit.UpdateContestPlaceChanceState(GameGLDContestPlaceChanceType.UsingIAP, true);
                    break;
            }

            gldControl.StateUnit.UpdateContestPlaceChanceState(GameGLDContestPlaceChanceType.ChangeStylingItem, true);
        }
    }
}
