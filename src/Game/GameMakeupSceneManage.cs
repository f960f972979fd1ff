/*
 * Drives the makeup scene around the current character. On start it turns off multi-touch, resets
 * the head and eyelash textures, switches the animator and runs an init coroutine. That coroutine
 * waits for the eye animations, bakes an eyelash collider and then signals that the scene is
 * ready. Scene gestures arrive through injected signals: a finger-down records whether the touch
 * began over UI, drags rotate the character, and pinches move the main camera between the near and
 * far anchors. Category clicks and item drags turn the character toward the camera, tween the
 * camera far or near, pick a facial animation for the category, and start or stop the position
 * guide. PlayEnd restores multi-touch and the tooth, and records the makeup styling state when the
 * makeup history is not empty.
 */
using System.Collections;
using UnityEngine;
using ZenmeNia;
using UnityEngine.UI;
namespace Game
{
    public class GameMakeupSceneManage : GameGenericSceneBase
    {
        /// <summary>
        /// Set only inside init, after its first 0.39 s wait, by GetComponent on this GameObject.
        /// PlayEnd and the MakeupClear button both read it.
        /// </summary>
        private MakeupNewControl m_MakeupControl;
        [SerializeField] private MakeupEffectControl m_EffectControl;
        private GameMakeupUIControl m_UIControl;
        /// <summary>
        /// Static handle to the character's tooth object, found under player_0 in initCharacter. It
        /// is hidden while eyeline or eyeshadow closes the eyes, and shown again when the eyes
        /// reopen or in PlayEnd.
        /// </summary>
        public static GameObject Tooth;
        /// <summary>
        /// Animation data given to the role's animator. PlayCharacterAnimation turns its switch
        /// flag off while brow, eye colour, lip, painting or cheek items are dragged.
        /// </summary>
        private MakeupAnimationData CurAniData;

        // ui
        private SkinnedMeshRenderer HideGO;
        [SerializeField] private Collider m_UICollider;
        [SerializeField] private Transform m_CameraNear;
        [SerializeField] private Transform m_CameraFar;
        /// <summary>
        /// Set on each finger-down when the touch hits the UI collider or any GameMoveStar, and
        /// cleared when a drag ends. While it is set, drags and pinches leave the character and the
        /// camera alone.
        /// </summary>
        private bool isUGUITouched = false;
        /// <summary>
        /// The multi-touch setting seen at Start, written back in PlayEnd.
        /// </summary>
        private bool m_IsMultiTouch;
        /// <summary>
        /// Set when an eyeline or eyeshadow drag closed the eyes. The matching drag end reopens
        /// them only while this flag is set.
        /// </summary>
        private bool close = false;
        //现在进行操作的分类
        private TallenorMakeupCategory category;

        #region Signal

        /// <summary>
        /// The down, drag, pinch, category-click, item-drag-start and paint-end handlers are bound
        /// in AddListeners and unbound in RemoveListeners. The scene-init signal is only
        /// dispatched, by init.
        /// </summary>
        [Inject]
        public DownEventSignal m_DownSingal { get; set; }
        [Inject]
        public DragGestureSignal dragGestureSignal { get; set; }
        [Inject]
        public PinchGestureSignal pinchGestureSignal { get; set; }
        [Inject]
        public MakeupCategoryClickSignal makeupCategoryBtnClickSignal { get; set; }
        [Inject]
        public MakeupItemDragStartSignal makeupItemBtnStartDragSignal { get; set; }
        [Inject]
        public TallenorMakeupPaintEndSignal tallenorMakePaintEndSignal { get; set; }
        [Inject]
        public TallenorSceneInitFinishSignal m_SceneInitFinishSignal { get; set; }
        [Inject]
        public TallenorMakeupPaintSignal makeupPaintSignal { get; set; }
        [Inject]
        public ProcessBarFinishedSignal processFinishSignal { get; set; }

        #endregion

        #region Model

        [Inject]
        public ITallenorMakeupData MakeupData { get; set; }

        #endregion
        [SerializeField]
        private MakeupGuideControl m_GuideControl;
        /// <summary>
        /// Default textures that Clean writes back onto the head and eyelash materials. A null
        /// entry leaves its slot unchanged.
        /// </summary>
        [SerializeField]
        protected Texture2D m_HeadTexture;

        [SerializeField]
        protected Texture2D m_HeadDetailLayer;

        [SerializeField]
        protected Texture2D m_EyeShadowTexture;

        [SerializeField]
        protected Texture2D LayerTex3;

        [SerializeField]
        protected Texture2D m_EyelashTexture;

        [SerializeField]
        protected Texture2D m_EyeLineTexture;

        [SerializeField]
        private Image m_BackButtonImage;

        /// <summary>
        /// Shown and scale-tweened by OnSceneComplete.
        /// </summary>
        [SerializeField]
        private TallenorUITweenScaleButton m_CompleteButton;


        #region Overrides
        /// <summary>
        /// Multi-touch is turned off for the whole scene; PlayEnd restores it. The back button gets the
        /// "common_btn_back" sprite only while ContestData.InReady is set.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            // Saved before being disabled, so PlayEnd restores the earlier value instead of
            // forcing one.
            m_IsMultiTouch = Input.multiTouchEnabled;
            Input.multiTouchEnabled = false;
            SetStyingStateType(GameGLDStylingStateType.Makeup);
            if (ContestData.InReady)
                TallenorSprite.SetSprite(m_BackButtonImage, "common_btn_back", true);
        }

        protected override void initCharacter()
        {
            base.initCharacter();
            m_CurRole.gameObject.SetActive(true);

            // Resets the head layers and eyelashes to the serialized defaults before any makeup is
            // applied.
            Clean();

            // A fresh data object for each character; PlayCharacterAnimation toggles its switch
            // flag.
            CurAniData = new MakeupAnimationData();
            m_CurRole.Animation.SetAnimatorController("makeup_01_animator");
            m_CurRole.Animation.SetAnimationData(CurAniData);
            m_CurRole.Animation.SetCrossEnable(true);
            
            // Both categories stay hidden for the scene; cleanCharacter turns them back on.
            m_CurRole.Dress.SetDressItemsActiveByCategory("glasses", false);
            m_CurRole.Dress.SetDressItemsActiveByCategory("headphone", false);

            // init runs as a coroutine, so m_MakeupControl and m_UIControl are still unset when
            // this method returns.
            StartCoroutine(init());

            Tooth = m_CurRole.transform.FindChild("player_0").Find("tooth").gameObject;
        }

        protected override void cleanCharacter()
        {
            
            // Guarded against a null role. It restores the categories hidden in initCharacter
            // before the base cleanup runs.
            if (m_CurRole != null)
            {
                m_CurRole.Dress.SetDressItemsActiveByCategory("glasses", true);
                m_CurRole.Dress.SetDressItemsActiveByCategory("headphone", true);
            }
            base.cleanCharacter();
        }
        private IEnumerator init()
        {
            // Dispatches false here and true at the end of the coroutine, bracketing the whole
            // setup.
            m_SceneInitFinishSignal.Dispatch(false);
            m_CurRole.Animation.Play(GameAnimatorData.Face_closeeye);
            
            m_CurRole.transform.localEulerAngles = new Vector3(0, -6, 0);

            // MakeupRoleData keeps the dress record key that its eye executor belongs to. On first
            // entry the key is only stored. A different key drops the stored executor and replaces
            // the key, and the same key keeps the executor.
            if (MakeupRoleData.Instance.DressKey == null)
            {
                MakeupRoleData.Instance.DressKey = m_CurRole.DressRecrodKey;
            }
            else
            {
                if (MakeupRoleData.Instance.DressKey != m_CurRole.DressRecrodKey)
                {
                    MakeupRoleData.Instance.MakeupEyeControlExecutorBase = null;
                    MakeupRoleData.Instance.DressKey = m_CurRole.DressRecrodKey;
                }
            }


            // Waits 0.39 s into the close-eye animation before switching animation and
            // initialising the makeup and UI controls.
            yield return new WaitForSeconds(0.39f);
            m_CurRole.Animation.SwitchAnimation();

            m_MakeupControl = GetComponent<MakeupNewControl>();
            m_MakeupControl.Init(m_CurRole.Body);
            m_UIControl = GetComponent<GameMakeupUIControl>();
            
            // Builds the category buttons and dispatches MakeupCategoryClickSignal for the first
            // one; this scene handles that signal type in OnMakeupCategoryClick.
            m_UIControl.Init();
            // ani
            yield return new WaitForSeconds(m_CurRole.Animation.GetAnimatinClipLength(GameAnimatorData.Face_openeye));
            BakeEyelashMesh();
            m_CurRole.Animation.SetAutoSwithEnable(true);
            m_CurRole.Animation.SwitchAnimation();
            m_SceneInitFinishSignal.Dispatch(true);
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            m_DownSingal.AddListener(OnSceneDown);
            dragGestureSignal.AddListener(OnSceneDrag);
            pinchGestureSignal.AddListener(OnScenePinch);
            makeupCategoryBtnClickSignal.AddListener(OnMakeupCategoryClick);
            makeupItemBtnStartDragSignal.AddListener(OnMakeupItemStartDrag);
            tallenorMakePaintEndSignal.AddListener(OnItemEndDrag);
        }

        protected override void RemoveListeners()
        {
            // Unbinds the same six handlers before base removal, the reverse of AddListeners,
            // which calls base first.
            m_DownSingal.RemoveListener(OnSceneDown);
            dragGestureSignal.RemoveListener(OnSceneDrag);
            pinchGestureSignal.RemoveListener(OnScenePinch);
            makeupCategoryBtnClickSignal.RemoveListener(OnMakeupCategoryClick);
            makeupItemBtnStartDragSignal.RemoveListener(OnMakeupItemStartDrag);
            tallenorMakePaintEndSignal.RemoveListener(OnItemEndDrag);
            base.RemoveListeners();
        }

        protected override void PlayEnd()
        {
            base.PlayEnd();
            Input.multiTouchEnabled = m_IsMultiTouch;
            m_MainController.popManager.CloseAllModals();
            if (HideGO != null)
                HideGO.gameObject.SetActive(true);
            // The Makeup styling state is updated only when at least one makeup step is in the
            // history. After that, PlayEndClear runs and MakeupData's category list is emptied.
            if (m_MakeupControl.m_MakeupHistory.Count > 0)
            {
                gldControl.StateUnit.UpdateStylingState(GameGLDStylingStateType.Makeup, string.Empty, true);
            }
            m_MakeupControl.PlayEndClear();
            MakeupData.GetCategoryList().Clear();
            // The tooth is shown regardless of state, in case a closed-eye drag left it hidden.
            Tooth.SetActive(true);
        }

        protected override void OnButtonClickWithButtonName(TallenorUINormalButton button, string pButtonName)
        {
            base.OnButtonClickWithButtonName(button, pButtonName);
            // Only the button named MakeupClear is handled here; it clears all applied makeup
            // through the makeup control.
            if ( pButtonName == "MakeupClear")
            {
                m_MakeupControl.ClearAll();
            }
        }

        protected override void OnButtonClickWithButtonId(TallenorUINormalButton button, TallenorUIButtonID buttonID)
        {
            base.OnButtonClickWithButtonId(button, buttonID);
        }

        private void OnSceneDown(FingerDownEvent downEvent)
        {
            // Tests the UI collider through the UI camera first. On a miss, any GameMoveStar under
            // the mouse position also counts as a UI touch.
            isUGUITouched = CCCollider.IsTouchCollider(TallenorMainController.UICamera, m_UICollider);
            if ( !isUGUITouched)
            {
                isUGUITouched = !( CCCollider.GetComponents<GameMoveStar>(TallenorMainController.UICamera, Input.mousePosition).Count == 0 );
            }
        }

        private void OnSceneDrag(DragGesture pDragGesture)
        {
            switch (pDragGesture.Phase)
            {
                case ContinuousGesturePhase.Started:
                    break;
                case ContinuousGesturePhase.Updated:
                    // Rotation is skipped while a LeanTween runs on the character, such as the
                    // face-to-camera turn, so the two don't mix. Example: a DeltaMove.x of 40
                    // turns the character by -20 degrees about Y.
                    if ( !isUGUITouched && !LeanTween.isTweening(m_CurRole.gameObject))
                    {
                        m_CurRole.transform.Rotate(0, -pDragGesture.DeltaMove.x * 0.5f, 0);
                    }
                    break;
                case ContinuousGesturePhase.Ended:
                    // Cleared at drag end, so the next gesture depends only on its own finger-down
                    // test.
                    isUGUITouched = false;
                    break;
            }
        }

        private void OnScenePinch(PinchGesture pPinchGesture)
        {
            switch (pPinchGesture.Phase)
            {
                case ContinuousGesturePhase.Started:
                    // Stops any CCAction on the camera when the pinch begins.
                    CCAction.Stop(Camera.main.gameObject);
                    break;
                case ContinuousGesturePhase.Updated:
                    if ( !isUGUITouched )
                    {
                        Vector3 pos = Camera.main.transform.localPosition;
                        Vector3 near_pos = m_CameraNear.position;
                        Vector3 far_pos = m_CameraFar.position;
                        // Moves along the far-minus-near axis, scaled by the pinch delta, frame
                        // time and 0.15. Example: far-near = (0,0,-2), Delta 10 and deltaTime 0.02
                        // give pos -= (0,0,-0.06), so z rises by 0.06.
                        pos -= ( far_pos - near_pos ) * pPinchGesture.Delta * Time.deltaTime * 0.15f;
                        // Each axis is clamped to the box spanned by the two anchors, which keeps
                        // the camera between near and far.
                        pos.x = CheckValue(pos.x, near_pos.x, far_pos.x);
                        pos.y = CheckValue(pos.y, near_pos.y, far_pos.y);
                        pos.z = CheckValue(pos.z, near_pos.z, far_pos.z);
                        Camera.main.transform.position = pos;
                    }
                    break;
                case ContinuousGesturePhase.Ended:
                    break;
            }
        }

        /// <summary>
        /// Clamps value between x and y taken in either order. Example: (5, 3, 1) returns 3 and (0,
        /// 3, 1) returns 1.
        /// </summary>
        float CheckValue(float value, float x, float y)
        {
            float minValue;
            float maxValue;
            if (x > y)
            {
                minValue = y;
                maxValue = x;
            }
            else
            {
                minValue = x;
                maxValue = y;
            }
            value = Mathf.Clamp(value, minValue, maxValue);
            return value;
        }

        private void OnMakeupCategoryClick(MakeupCategoryButton pButton)
        {
            // Choosing a category turns the character toward the camera and pulls the camera back
            // to the far anchor. It also stores the category for CameraCharacter's guide.
            MakeCharacterFaceToCamera();
            ZoomCameraToCharacter(false);
            category = pButton.CategoryData.Category;
        }

        private void OnMakeupItemStartDrag(MakeupItemButton pButton)
        {
            
            // Starting an item drag turns the character to the camera, zooms in, sets the face
            // animation for the category and shows the guide for that item's index.
            MakeCharacterFaceToCamera();
            ZoomCameraToCharacter(true);
            PlayCharacterAnimation(pButton.MakeupItemData.Category,true );
            PlayGuide(pButton);
        }

        private void OnItemEndDrag(TallenorMakeupCategory _category)
        {
            // Paint end undoes the start-of-drag animation for the category and stops the guide.
            PlayCharacterAnimation(_category, false);
            StopGuide();
        }




        #endregion

        #region public method
        /// <summary>
        /// When OnStart is true, brow, eye colour, lip, painting and cheek keep the standby face
        /// and lock switching. Eyelash holds the stay pose with auto switching off. Eyeline and
        /// eyeshadow close the eyes, turn auto switching off and hide the tooth. When OnStart is
        /// false, each group reverses its own changes. Any other category does nothing in either
        /// branch.
        /// </summary>
        public void PlayCharacterAnimation(TallenorMakeupCategory _category, bool OnStart)
        {
            if(OnStart)
            switch (_category)
            {
                case TallenorMakeupCategory.Eyebrow:
                case TallenorMakeupCategory.Eyecolor:
                case TallenorMakeupCategory.Lipgloss:
                case TallenorMakeupCategory.Lipstick:
                case TallenorMakeupCategory.Painting:
                case TallenorMakeupCategory.ForeheadPainting:
                case TallenorMakeupCategory.Cheek:
                    // Standby is replayed only when base layer 0 is not already in face_standby,
                    // so that state is not restarted.
                    if (!m_CurRole.Animation.animator.GetCurrentAnimatorStateInfo(0).IsName("face_standby"))
                        m_CurRole.Animation.Play(GameAnimatorData.Face_standby);
                    CurAniData.SetEnableSwitch(false);
                    break;
                case TallenorMakeupCategory.Eyelash:
                    m_CurRole.Animation.Play(GameAnimatorData.Face_stay);
                    m_CurRole.Animation.SetAutoSwithEnable(false);
                    break;
                case TallenorMakeupCategory.Eyeline:
                case TallenorMakeupCategory.Eyeshadow:
                    close = true;
                    m_CurRole.Animation.Play(GameAnimatorData.Face_closeeye);
                    m_CurRole.Animation.SetAutoSwithEnable(false);
                    Tooth.SetActive(false);
                    break;
            }
            else
            switch (_category)
            {
                case TallenorMakeupCategory.Eyebrow:
                case TallenorMakeupCategory.Eyecolor:
                case TallenorMakeupCategory.Lipgloss:
                case TallenorMakeupCategory.Lipstick:
                case TallenorMakeupCategory.Painting:
                case TallenorMakeupCategory.ForeheadPainting:
                case TallenorMakeupCategory.Cheek:
                    CurAniData.SetEnableSwitch(true);
                    break;
                case TallenorMakeupCategory.Eyelash:
                    m_CurRole.Animation.SwitchAnimation();
                    m_CurRole.Animation.SetAutoSwithEnable(true);
                    break;
                case TallenorMakeupCategory.Eyeline:
                case TallenorMakeupCategory.Eyeshadow:
                    // The close flag makes the open-eye clip play and the tooth return only after
                    // a matching close.
                    if (close)
                    {
                        close = false;
                        m_CurRole.Animation.Play(GameAnimatorData.Face_openeye);
                        Tooth.SetActive(true);
                    }                    
                    m_CurRole.Animation.SetAutoSwithEnable(true);
                    break;
            }
        }

        public void CameraCharacter(bool zoomIn)
        {
            // Shows the guide for the category stored by the last category click, with index -1.
            MakeCharacterFaceToCamera();
            ZoomCameraToCharacter(zoomIn);
            PlayGuide(category);
        }
        /// <summary>
        /// 让角色和摄像机对齐并回退           
        /// </summary>
        public void MakeCharacterFaceToCamera()
        {
            CCAction.Stop(m_CurRole.gameObject);
            Vector3 posDiff = Camera.main.transform.position - m_CurRole.transform.position;
            posDiff.y = 0;
            Quaternion targetQua = Quaternion.LookRotation(posDiff);
            // The target yaw looks from the character toward the camera on the horizontal plane.
            // The tween lasts angle/360 seconds, so a 90 degree turn takes 0.25 s, and differences
            // under 0.1 degree are ignored.
            float angle = Quaternion.Angle(m_CurRole.transform.rotation, targetQua);
            if (angle > 0.1f)
            {
                LeanTween.rotateY(m_CurRole.gameObject, targetQua.eulerAngles.y, angle / 360).setEase(LeanTweenType.easeOutQuad);
            }
        }
        /// <summary>
        /// 让角色和摄像机对齐并回退           
        /// </summary>
        public void PattingFaceToCamera()
        {
            CCAction.Stop(m_CurRole.gameObject);
            Vector3 posDiff = Camera.main.transform.position - m_CurRole.transform.position;
            posDiff.y = 0;
            Quaternion targetQua = Quaternion.LookRotation(posDiff);
            float angle = Quaternion.Angle(m_CurRole.transform.rotation, targetQua);
            // Same turn as MakeCharacterFaceToCamera, but it happens only when the character is
            // more than 90 degrees off the camera direction.
            if (angle > 90)
            {
                LeanTween.rotateY(m_CurRole.gameObject, targetQua.eulerAngles.y, angle / 360).setEase(LeanTweenType.easeOutQuad);
            }
        }
        /// <summary>
        /// 摄像机镜头拉近           
        /// </summary>
        /// <param name="zoomIn">拉近视镜与否</param>
        private void ZoomCameraToCharacter(bool zoomIn)
        {
            Transform cameraTransform = Camera.main.transform;
            CCAction.Stop(cameraTransform.gameObject);

            Vector3 pos = zoomIn ? m_CameraNear.transform.position : m_CameraFar.transform.position;
            // The tween lasts distance / 0.25, that is 4 s per unit, so moving 0.5 units takes 2
            // s. Below 0.01 no tween starts, but the effect state is still set.
            float distance = Vector3.Distance(pos, cameraTransform.localPosition);
            if (distance > 0.01f)
            {
                LeanTween.moveLocal(cameraTransform.gameObject, pos, distance / 0.25f).setEase(LeanTweenType.easeOutQuad);
            }
            if (zoomIn)
            {
                m_EffectControl.SetCameraState(MakeupEffectState.Near);
            }
            else
            {
                m_EffectControl.SetCameraState(MakeupEffectState.Far);
            }
        }

        /// <summary>
        /// Only painting and forehead painting can enable the guide, and only while the character
        /// faces within 10 degrees of the camera on the horizontal plane.
        /// </summary>
        private bool GuideEnable(TallenorMakeupCategory category)
        {
            if (category != TallenorMakeupCategory.Painting && category != TallenorMakeupCategory.ForeheadPainting)
                return false;
            Vector3 posDiff = Camera.main.transform.position - m_CurRole.transform.position;
            posDiff.y = 0;
            Quaternion targetQua = Quaternion.LookRotation(posDiff);
            float angle = Quaternion.Angle(m_CurRole.transform.rotation, targetQua);
            return Mathf.Abs(angle) < 10;
        }

        public void PlayGuide(MakeupItemButton pButton)
        {
            // Passes the item's index so the guide can target that item; the category overload
            // passes -1 instead.
            m_GuideControl.PlayPosGuide(pButton.MakeupItemData.Category, pButton.MakeupItemData.m_Index);
        }

        public void PlayGuide(TallenorMakeupCategory category )
        {
            m_GuideControl.PlayPosGuide(category, -1);
        }

        public void StopGuide()
        {
            m_GuideControl.Stop();
        }
        /// <summary>
        /// 初始化纹理  
        /// </summary>
        public void Clean()
        {

            var headGo = m_CurRole.Body.GetRenderer(TallenorRoleRendererID.Head).gameObject;
            ResetTexture(this.m_HeadTexture, headGo);
            // The head base texture goes to the main texture slot. The detail layer, eyeshadow and
            // third layer go into _LayerTex1 to _LayerTex3 on the same head renderer.
            ResetTexture(this.m_HeadDetailLayer, headGo, "_LayerTex1");
            ResetTexture(this.m_EyeShadowTexture, headGo, "_LayerTex2");
            ResetTexture(this.LayerTex3, headGo, "_LayerTex3");
            var lashGo = m_CurRole.Body.GetRenderer(TallenorRoleRendererID.Eyelash).gameObject;
            ResetTexture(this.m_EyelashTexture, lashGo);
        }

        void ResetTexture(Texture2D _DefaultTexture, GameObject _targetGO, string layer = null)
        {
            if (_DefaultTexture != null)
            {
                // Uses the first SkinnedMeshRenderer among the target's children. Reading
                // .material gives that renderer its own material instance.
                var targetRenderer = _targetGO.GetComponentInChildren<SkinnedMeshRenderer>();
                if (string.IsNullOrEmpty(layer))
                {
                    targetRenderer.material.mainTexture = _DefaultTexture;
                }
                else
                {
                    targetRenderer.material.SetTexture(layer, _DefaultTexture);
                }
            }
        }

        private void OnSceneComplete()
        {
            // Shows the complete button and plays its scale tween.
            m_CompleteButton.gameObject.SetActive(true);
            m_CompleteButton.PlayTweenScale();
        }

        /// <summary>
        /// 烘焙睫毛碰撞体
        /// </summary>
        private void BakeEyelashMesh()
        {
            // Reuses an existing MeshCollider or adds one. It then bakes the skinned eyelash in
            // its current pose into a new mesh for the collider, so hits follow the posed lashes.
            var eyelash = m_CurRole.Body.GetRenderer(TallenorRoleRendererID.Eyelash);
            var collider = eyelash.GetComponent<MeshCollider>();
            if (collider == null)
            {
                collider = eyelash.gameObject.AddComponent<MeshCollider>();
            }
            var bakedMesh = new Mesh();
            eyelash.BakeMesh(bakedMesh);
            collider.sharedMesh = bakedMesh;
        }
        #endregion
    }
}
