/*
 * Drives the map scene's main camera and its first-time guide overlays. Awake caches the camera
 * transform and a horizontal view angle. Start resets the camera to a fixed centre and the contest
 * heading, registers tap and drag handlers, then plays either an intro spin or a pull-back from
 * the scene just left before touch is turned on. Drags turn the camera about its vertical axis,
 * with an inertia coroutine after release, and taps raycast map buttons and dispatch
 * MapBtnClickSignal. LockRect, OnShowLock and OnHideLock build, animate and fade a four-panel dark
 * mask, while m_IsTouchEnable, m_LockBtnId, m_IsConfirmTraget and m_IsMoveToDress decide which
 * taps and drags are honoured.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZenmeNia;
using UnityEngine.UI;
using Augmentations;


namespace Game
{
    public class GameMapCameraController : TabTale.GameView
    {
        [SerializeField]
        GameObject m_ColliderParent;
        [SerializeField]
        GameObject m_GuideMask;
        [SerializeField]
        private GameObject m_Avatar;
        [SerializeField]
        private GameObject[] m_ContestEffects;
        [SerializeField]
        private GameMapCouponView m_MapCoupon;
        [SerializeField]
        private Camera m_UICamera;
        /// <summary>
        /// Degrees of yaw that one full screen width of drag maps to; set once in Awake and used by
        /// UpdateBuildPos.
        /// </summary>
        private float m_TotalCameraScreenWAngle;
        /// <summary>
        /// Stays false until an entry animation or camera move finishes; while false, drags and
        /// unlocked taps are ignored.
        /// </summary>
        private bool m_IsTouchEnable;
        /// <summary>
        /// Local camera position that Start and CameraExit return to, and the reference point for
        /// the lerps in OnSceneTap, CameraEnter and CameraExit.
        /// </summary>
        private readonly Vector3 m_CameraCenterPos = new Vector3(0, 0.788f, 0);
        /// <summary>
        /// Hand pointer at the contest button, created by AddGuideContestForHairsalon and hidden
        /// when a drag starts or an unlocked tap hits a button.
        /// </summary>
        private CCGuideManager m_ContestGuide = null;
        /// <summary>
        /// Kept so that a new drag can stop a running inertia coroutine before it rotates the
        /// camera any further.
        /// </summary>
        private Coroutine m_DragEndCoroutine;
        private Transform m_CameraTransform;
        /// <summary>
        /// Set once a tap on the locked button has been accepted, so that later taps in locked mode
        /// return early.
        /// </summary>
        private bool m_IsConfirmTraget;
        /// <summary>
        /// Button that a guide step restricts taps to, set by LockRect for Contest and CoverShoot;
        /// NONE means taps are not restricted.
        /// </summary>
        private TallenorUIButtonID m_LockBtnId;
        private CCGuideManager m_GuideManager;
        /// <summary>
        /// Step passed to the last LockRect call, read by OnShowLock to choose the aside and
        /// whether UI raycasts come back.
        /// </summary>
        private GameGLDFirstFlowState m_FirstFlowState;
        /// <summary>
        /// True while OnShowLock is animating, so that locked taps are rejected until the hand
        /// pointer appears.
        /// </summary>
        bool m_IsMoveToDress;
        [Inject]
        public GameGlobalData GlobalData { get; set; }
        [Inject]
        public TallenorRoleControl RoleControl { get; set; }
        [Inject]
        public GameGLDControl GldControl { get; set; }
        [Inject]
        public TallenorGlobalRecordModel GlobalRecordModel { get; set; }
        [Inject]
        public TallenorStoreUpdateStateSignal UpdateStateSignal { get; set; }
        [Inject]
        public GameMapData MapData { get; set; }
        [Inject]
        public UpdateRvStatusSignal updateRvStatusSignal { get; set; }
        /// <summary>
        /// fieldOfView is Unity's vertical angle, so multiplying by the aspect ratio gives a linear
        /// approximation of the horizontal angle: 60 degrees on 1920x1080 gives about 106.7
        /// degrees.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            m_CameraTransform = Camera.main.transform;
            float degree = Camera.main.fieldOfView;
            m_TotalCameraScreenWAngle = degree * Screen.width / Screen.height;
        }
        /// <summary>
        /// Both signals route to one handler, so the coupon state is checked again whenever either
        /// fires; RemoveListeners mirrors this pairing.
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();
            updateRvStatusSignal.AddListener(OnCouponStatusHandler);
            UpdateStateSignal.AddListener(OnCouponStatusHandler);
        }
        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            updateRvStatusSignal.RemoveListener(OnCouponStatusHandler);
            UpdateStateSignal.RemoveListener(OnCouponStatusHandler);
        }
        protected override void Start()
        {
            m_GuideMask.SetActive(false);
            base.Start();
            OnCouponStatusHandler();
            m_MapCoupon.GoNowAction = CouponGonowAction;
            // The camera is placed at the centre and contest heading before either entry coroutine
            // runs, because both start from this pose.
            m_CameraTransform.localPosition = m_CameraCenterPos;
            m_CameraTransform.localEulerAngles = MapData.SceneIDAngleDict[TallenorSceneID.Contest];
            InitTouchControl();
            // UI input is cut off during the entry animation; the entry coroutines turn it back on
            // only when the first flow is over.
            TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts = false;
            // CoverPage or None means a fresh entry, which gets the spin; any other previous scene
            // means the player is returning from it.
            if (GlobalData.FrontSceneID == TallenorSceneID.CoverPage || GlobalData.FrontSceneID == TallenorSceneID.None)
            {
                StartCoroutine(OnEnterMap());
            }
            else
            {
                StartCoroutine(BackToMap());
            }
        }
        private void InitTouchControl()
        {
            GameTouchControl touch = TallenorLoad.GetOrAddComponent<GameTouchControl>(gameObject);
            touch.EnabledGesture<TapGesture>(TallenorGestureType.Tap, OnSceneTap);
            touch.EnabledGesture <DragGesture>(TallenorGestureType.Drag, OnDragGestureHandler);
            touch.AddGesturePrioritySettings(TallenorGestureType.Drag, TallenorGestureType.Tap);
        }
        /// <summary>
        /// Finds the map button of the scene just left. If that button has a name, CameraExit
        /// starts the camera near it and pulls back to the centre, and this coroutine waits for
        /// that to finish. Afterwards it shares its tail with OnEnterMap.
        /// </summary>
        private IEnumerator BackToMap()
        {
            TallenorUIButtonID btnId = MapData.GetBtnIdBySceneId(GlobalData.FrontSceneID);
            if (btnId != TallenorUIButtonID.NONE)
            {
                string btnName = MapData.GetNameByMapBtnId(btnId);
                if (btnName != string.Empty)
                {
                    yield return StartCoroutine(CameraExit(m_ColliderParent.transform.FindChild(btnName).position));
                }
            }
            m_IsTouchEnable = true;
            if (GldControl.StateUnit.IsFirstFlowOver)
            {
                TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
            m_MapCoupon.CheckAside(true);
            // RunFirstFlow reports whether a first-flow step took over; in that case the hairsalon
            // contest guide is not added.
            bool isFirstFlow = GetComponent<GameMapSceneManager>().RunFirstFlow();
            if (isFirstFlow) yield break;
            StartCoroutine(AddGuideContestForHairsalon());
        }
        /// <summary>
        /// Waits 0.8 s, then sets the yaw 240 degrees past the contest heading and tweens an extra
        /// 0 to 120 degrees over 2 s, ending a full turn later on the same heading. For example, a
        /// contest yaw of 30 starts at 270 and ends at 390, which is 30 again.
        /// </summary>
        private IEnumerator OnEnterMap()
        {
            yield return new WaitForSeconds(0.8f);
            Vector3 beginAngle = MapData.SceneIDAngleDict[TallenorSceneID.Contest] + new Vector3(0, 240, 0);
            m_CameraTransform.localEulerAngles = beginAngle;
            LeanTween.value(m_CameraTransform.gameObject, delegate (float pT)
            {
                m_CameraTransform.localEulerAngles = beginAngle + new Vector3(0, pT, 0);
            }, 0f, 120, 2).setEase(LeanTweenType.easeInOutCubic);
            // Waits out the 2 s spin before enabling touch, so a drag cannot start during the
            // intro.
            yield return new WaitForSeconds(2.0f);
            m_IsTouchEnable = true;
            if (GldControl.StateUnit.IsFirstFlowOver)
            {
                TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
            m_MapCoupon.CheckAside(true);
            bool isFirstFlow = GetComponent<GameMapSceneManager>().RunFirstFlow();
            if (isFirstFlow) yield break;
            StartCoroutine(AddGuideContestForHairsalon());
        }
        /// <summary>
        /// Acts only when the MapCoupon timer exists and has reached its target and no coupon is
        /// current. It then creates one and shows the coupon view only if creation returned a
        /// coupon. When a coupon already exists, its visibility is left as it is.
        /// </summary>
        private void OnCouponStatusHandler()
        {
            ITallenorTimerData timerData = GldControl.TimerUnit.GetTimerData(GameGLDTimerID.MapCoupon);
            if (timerData != null && timerData.IsTargetReached)
            {
                GameGLDCouponItemData couponData = GldControl.CouponUnit.CurCouponItem;
                if (couponData == null)
                {
                    couponData = GldControl.CouponUnit.CreateCouponForMap();
                    m_MapCoupon.gameObject.SetActive(couponData != null);
                    if (couponData != null)
                    {
                        m_MapCoupon.CheckAside(false); //show aside
                    }
                }
            }
        }
        private IEnumerator AddGuideContestForHairsalon()
        {
            // Contest effects appear once at least two styling state types have changed; with
            // fewer they are switched off.
            bool twoFinish = GldControl.StateUnit.GetChangedStylingStateTypes().Count >= 2;
            foreach (GameObject effect in m_ContestEffects)
            {
                effect.SetActive(twoFinish);
            }
            // The hand pointer is added only when the player comes back from a hairsalon that is
            // still locked and two stylings are done. The camera turns to the contest heading over
            // 1 s first.
            bool fromHairAndLock = GlobalData.IsSceneLock(TallenorSceneID.Hairsalon) && GlobalData.FrontSceneID == TallenorSceneID.Hairsalon;
            if (fromHairAndLock && twoFinish)
            {
                LeanTween.rotateLocal(m_CameraTransform.gameObject, MapData.SceneIDAngleDict[TallenorSceneID.Contest], 1);
                yield return new WaitForSeconds(1);
                // Same mask-local offset that LockRect uses for the Contest step, so the hand
                // lands where the contest mask hole would be.
                Vector3 guidePos = new Vector3(0, -148, 0);
                m_ContestGuide = CCGuideManager.Create(m_GuideMask.transform.parent);
                m_ContestGuide.ShowHandClick(m_GuideMask.transform.TransformPoint(guidePos));
            }
        }
        /// <summary>
        /// Does nothing without a current coupon. It hides the guide mask while the DressUpCoupon
        /// step is still incomplete, closes any modals, records the entry source, then runs
        /// GotoDressScene for the coupon's scene.
        /// </summary>
        private void CouponGonowAction()
        {
            GameGLDCouponItemData couponData = GldControl.CouponUnit.CurCouponItem;
            if (couponData == null) return;
            if(!GldControl.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.DressUpCoupon))
            {
                HideGuideLock();
            }
            if (TallenorMainController.isPopupShowing)
            {
                TallenorMainController.Instance.popManager.CloseAllModals();
            }
            GameGlobalData.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Invite_Click; 
            StartCoroutine(GotoDressScene(couponData.SceneID));
        }
        private void OnDragGestureHandler(DragGesture pDragGesture)
        {
            // A drag is dropped while touch is off, a popup or coupon aside is up, or the UI was
            // touched.
            if (!m_IsTouchEnable) return;
            if (TallenorMainController.isPopupShowing) return;
            if (CouponAsideControl.instance != null) return;
            if (TallenorMainController.Instance.IsUITouched) return;

            switch (pDragGesture.Phase)
            {
                case ContinuousGesturePhase.Started:
                    // When a drag starts, the hand pointer is hidden, any inertia is stopped and
                    // every LeanTween tween on the camera is cancelled, so that manual rotation
                    // does not fight an animation.
                    if (m_ContestGuide != null)
                    {
                        m_ContestGuide.HideHandClick();
                    }
                    if (m_DragEndCoroutine != null)
                    {
                        StopCoroutine(m_DragEndCoroutine);
                        m_DragEndCoroutine = null;
                    }
                    LeanTween.cancel(m_CameraTransform.gameObject);
                    break;
                case ContinuousGesturePhase.Updated:
                    UpdateBuildPos(pDragGesture.DeltaMove.x);
                    break;
                case ContinuousGesturePhase.Ended:
                    // The last frame's x delta seeds the inertia.
                    m_DragEndCoroutine = StartCoroutine(OnEndInertia(pDragGesture.DeltaMove.x));
                    break;
            }
        }
        /// <summary>
        /// Converts pixels to yaw, with one screen width equal to m_TotalCameraScreenWAngle.
        /// Subtracting turns the camera against the drag direction. For example, with 106.7 degrees
        /// on a 1920-pixel screen, a 96-pixel drag turns the camera by about 5.3 degrees.
        /// </summary>
        private void UpdateBuildPos(float pDisx)
        {
            float angle = (pDisx * m_TotalCameraScreenWAngle) / Screen.width;
            m_CameraTransform.localEulerAngles -= new Vector3(0, angle, 0);
        }
        /// <summary>
        /// Decays the last drag delta linearly over targetFrameRate frames and stops once a step
        /// falls below 0.3 pixels. With 60 fps and a delta of 12, the steps are 11.8, 11.6 and so
        /// on down to 0.4, which is 58 frames. If targetFrameRate is zero or negative, the loop
        /// never runs and no inertia is applied.
        /// </summary>
        private IEnumerator OnEndInertia(float pDisx)
        {
            int frames = Application.targetFrameRate;
            for (int i = frames; i > 0;)
            {
                i--;
                float disx = pDisx * i / frames;
                if (Mathf.Abs(disx) < 0.3f)
                {
                    break;
                }
                UpdateBuildPos(disx);
                yield return new WaitForEndOfFrame();
            }
            m_DragEndCoroutine = null;
        }
        [Inject]
        public GameMapBtnClickSignal MapBtnClickSignal { get; set; }
        private void OnSceneTap(TapGesture pTapGesture)
        {
            if (TallenorMainController.isPopupShowing) return;
            if (CouponAsideControl.instance != null) return;
            // Any hit through the UI camera means the tap landed on a UI collider, so the map
            // ignores it.
            Collider collider = TallenorRay.RaycastByScreenPos(m_UICamera, pTapGesture.Position);
            if (collider != null)
            {
                return;
            }
            // Locked mode ignores m_IsTouchEnable, which LockRect turns off, and accepts only the
            // locked button. It accepts it once, and not while OnShowLock is still animating.
            if (m_LockBtnId != TallenorUIButtonID.NONE)
            {
                if (m_IsConfirmTraget || m_IsMoveToDress)
                {
                    return;
                }
                Collider hitCollider = TallenorRay.RaycastByScreenPos(pTapGesture.Position);
                if (hitCollider == null)
                {
                    return;
                }
                string name = hitCollider.transform.name;
                if (!MapData.MapBtnNameIdDict.ContainsKey(name))
                {
                    return;
                }
                if (m_LockBtnId != MapData.MapBtnNameIdDict[name])
                {
                    return;
                }
                m_IsConfirmTraget = true;
                TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Open_Coins);
                TallenorLoad.InstantiateOrCreate("MapBtnParticle").transform.position = hitCollider.transform.position;
                MapBtnClickSignal.Dispatch(m_LockBtnId, hitCollider.transform.position);
            }
            else if (m_IsTouchEnable)
            {
                Collider hitCollider = TallenorRay.RaycastByScreenPos(pTapGesture.Position);
                if (hitCollider == null)
                {
                    return;
                }
                string name = hitCollider.transform.name;
                if (!MapData.MapBtnNameIdDict.ContainsKey(name))
                {
                    return;
                }
                TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Open_Coins);
                // The particle is placed 95% of the way from the camera centre to the button, just
                // short of it on the camera side. The signal still carries the button's real
                // position.
                Vector3 cam_pos = m_CameraTransform.parent.TransformPoint(m_CameraCenterPos);
                Vector3 tarPos = Vector3.Lerp(cam_pos, hitCollider.transform.position, 0.95f);
                TallenorLoad.InstantiateOrCreate("MapBtnParticle").transform.position = tarPos;
                MapBtnClickSignal.Dispatch(MapData.MapBtnNameIdDict[name], hitCollider.transform.position);
                if (m_ContestGuide != null)
                {
                    m_ContestGuide.HideHandClick();
                }
            }
        }

        /// <summary>
        /// Turns the camera to the scene's heading over 0.8 s unless that heading is roughly zero
        /// or roughly the current one. It then dispatches MapBtnClickSignal as if the scene's
        /// button had been tapped, and logs Sale_Clicked.
        /// </summary>
        public IEnumerator GotoDressScene(TallenorSceneID pSceneID)
        {
            Vector3 angle = MapData.SceneIDAngleDict[pSceneID];
            if (!angle.Approximately(Vector3.zero, 0.1f) && !angle.Approximately(m_CameraTransform.localEulerAngles, 1))
            {
                LeanTween.rotateLocal(m_CameraTransform.gameObject, angle, 0.8f);
                yield return new WaitForSeconds(0.8f);
            }
            //Guide
            TallenorUIButtonID btnId = MapData.GetBtnIdBySceneId(pSceneID);
            if (btnId != TallenorUIButtonID.NONE)
            {
                string btnName = MapData.GetNameByMapBtnId(btnId);
                if (btnName != string.Empty)
                {
                    // The button's collider child position stands in for the point a real tap
                    // would have hit.
                    Vector3 fakePos = m_ColliderParent.transform.FindChild(btnName).position;
                    MapBtnClickSignal.Dispatch(MapData.MapBtnNameIdDict[btnName], fakePos);
                }
            }
            //Flurry
            int finishCount = GldControl.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug);
            // Counts above 500 are reported as "500+", so 501 becomes "500+" while 500 stays
            // "500".
            string countVal = finishCount > 500 ? "500+" : finishCount.ToString();
            GameGLDCouponItemData coupon = GldControl.CouponUnit.CurCouponItem;
            Dictionary<string, object> eventParams = new Dictionary<string, object>
            {
                { "Game_Duration", GlobalRecordModel.GameDuration },
                { "Session_Number", GlobalRecordModel.SessionNumber },
                { "Scene_name", GameGlobalData.GetFlurrySceneName(coupon.SceneID) },
                { "Sales_count", countVal }
            };
            TallenorFlurry.LogEvent("Sale_Clicked", eventParams);
        }
        /// <summary>
        /// Disables touch and UI raycasts, saving the raycast state so that it can be restored
        /// after 2 s. The camera moves 60% of the way from the centre toward pPos while turning to
        /// face it. For example, with the centre at (0,0.788,0) in world space and pPos at
        /// (10,0.788,0), the camera moves to (6,0.788,0).
        /// </summary>
        public IEnumerator CameraEnter(Vector3 pPos)
        {
            m_IsTouchEnable = false;
            bool isBlock = TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts;
            TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts = false;
            if (m_GuideMask.activeInHierarchy)
            {
                StartCoroutine(OnHideLock(0.2f));
            }
            Vector3 cam_pos = m_CameraTransform.parent.TransformPoint(m_CameraCenterPos);
            Vector3 tarPos = Vector3.Lerp(cam_pos, pPos, 0.6f);
            Vector3 tar_rotaion = Quaternion.LookRotation(pPos - tarPos, m_CameraTransform.up).eulerAngles;
            LeanTween.move(m_CameraTransform.gameObject, tarPos, 2).setEase(LeanTweenType.easeOutCubic);
            LeanTween.rotate(m_CameraTransform.gameObject, tar_rotaion, 2).setEase(LeanTweenType.easeOutCubic);
            yield return new WaitForSeconds(2);
            m_IsTouchEnable = true;
            TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts = isBlock;
        }
        /// <summary>
        /// Mirrors CameraEnter by snapping straight to the 60% point facing pPos and waiting while
        /// a scene switch is in progress. It then tweens back to the centre over 2 s. Only the
        /// pitch and roll are reset to the contest heading, so the camera keeps the yaw that faced
        /// the button.
        /// </summary>
        public IEnumerator CameraExit(Vector3 pPos)
        {
            bool isBlock = TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts;
            TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts = false;
            m_IsTouchEnable = false;
            Vector3 cam_pos = m_CameraTransform.parent.TransformPoint(m_CameraCenterPos);
            Vector3 tarPos = Vector3.Lerp(cam_pos, pPos, 0.6f);
            m_CameraTransform.position = tarPos;
            m_CameraTransform.LookAt(pPos);
            while (TallenorMainController.sceneSwitchControl != null)
            {
                yield return new WaitForEndOfFrame();
            }
            float time = 2;
            LeanTween.moveLocal(m_CameraTransform.gameObject, m_CameraCenterPos, time).setEase(LeanTweenType.easeInOutQuad);
            Vector3 angle = m_CameraTransform.localEulerAngles;
            angle.x = MapData.SceneIDAngleDict[TallenorSceneID.Contest].x;
            angle.z = MapData.SceneIDAngleDict[TallenorSceneID.Contest].z;
            LeanTween.rotateLocal(m_CameraTransform.gameObject, angle, time).setEase(LeanTweenType.easeInOutQuad);
            yield return new WaitForSeconds(time);
            m_IsTouchEnable = true;
            TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts = isBlock;
        }
        /// <summary>
        /// Lays out four dark panels around a hole of the given size at the mask's origin, then
        /// moves the mask so the hole sits over the target. SelectRole and DressUpCoupon follow
        /// scene objects without turning the camera. Contest and CoverShoot use fixed spots, set a
        /// camera heading and lock the tap target. Any other step keeps the zero defaults.
        /// </summary>
        public void LockRect(GameGLDFirstFlowState pFlowState)
        {
            m_IsTouchEnable = false;
            m_GuideMask.SetActive(true);
            m_GuideMask.GetComponent<Image>().enabled = true;
            m_FirstFlowState = pFlowState;
            Vector3 position = Vector3.zero;
            Vector2 size = Vector2.zero;
            Vector3 cameraAngle = Vector3.zero;
            switch (pFlowState)
            {
                case GameGLDFirstFlowState.SelectRole:
                    position = m_GuideMask.transform.parent.InverseTransformPoint(m_Avatar.transform.position);
                    size = new Vector2(150, 150);
                    break;
                case GameGLDFirstFlowState.DressUpCoupon:
                    position = m_GuideMask.transform.parent.InverseTransformPoint(m_MapCoupon.transform.position);
                    size = new Vector2(140 * 2, 100 * 2);
                    m_MapCoupon.CheckAside(false);
                    break;
                case GameGLDFirstFlowState.Contest:
                    position = new Vector3(0, -148, 0);
                    cameraAngle = MapData.SceneIDAngleDict[TallenorSceneID.Contest];
                    size = new Vector2(336, 232);
                    m_LockBtnId = TallenorUIButtonID.Map_Btn_Contest;
                    break;
                case GameGLDFirstFlowState.CoverShoot:
                    position = new Vector3(0, 95, 0);
                    cameraAngle = MapData.SceneIDAngleDict[TallenorSceneID.CoverShoot];
                    size = new Vector2(336, 232);
                    m_LockBtnId = TallenorUIButtonID.Map_Btn_CoverShoot;
                    break;
            }
            // Creates half-transparent black panels until there are four. The alpha reset that
            // follows is needed because OnHideLock fades the panels to 0.
            for (; m_GuideMask.transform.childCount < 4;)
            {
                Image image = TallenorLoad.InstantiateOrCreate<Image>(string.Empty, m_GuideMask.transform);
                image.transform.name = "mask_" + m_GuideMask.transform.childCount;
                image.raycastTarget = true;
                Color col = new Color(0, 0, 0, 0.5f);
                image.color = col;
            }
            for (int i = 0; i < 4; i++)
            {
                Transform child = m_GuideMask.transform.GetChild(i);
                child.GetComponent<Image>().SetAlpha(0.5f);
            }
            // The layout uses a canvas of half-size 1366x768 with the top and bottom bands full
            // width and the side bands as tall as the hole. For a 336x232 hole, the top band spans
            // y 116 to 768, the left band spans x -1366 to -168, the right band spans 168 to 1366,
            // and the bottom band spans -768 to -116. Any child past index 2 gets the bottom
            // layout. A zero size leaves no hole.
            for (int i = 0; i < m_GuideMask.transform.childCount; i++)
            {
                Transform child = m_GuideMask.transform.GetChild(i);
                float x, y;
                float width, height;
                switch (i)
                {
                    case 0:
                        width = 2732f;
                        height = 768f - size.y / 2f;
                        x = 0f;
                        y = 768f - height / 2f;
                        break;
                    case 1:
                        width = 1366f - size.x / 2f;
                        height = size.y;
                        x = width / 2f - 1366f;
                        y = 0;
                        break;
                    case 2:
                        width = 1366f - size.x / 2f;
                        height = size.y;
                        x = 1366f - width / 2f;
                        y =0;
                        break;
                    default:
                        width = 2732f;
                        height = 768f - size.y / 2f;
                        x = 0f;
                        y = height / 2f - 768f;
                        break;
                }
                child.transform.localPosition = new Vector3(x, y, 0);
                child.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            }
            // The mask starts 8 times larger and OnShowLock scales it back to 1, so the hole
            // closes in onto the target.
            m_GuideMask.transform.localScale = Vector3.one * 8;
            m_GuideMask.transform.localPosition = position;
            StartCoroutine(OnShowLock(cameraAngle));
        }
        /// <summary>
        /// Turns the camera only for a nonzero heading that differs from the current one. For
        /// Contest it shows the aside and waits until it closes. It then shrinks the mask over 0.5
        /// s and places the hand at the hole centre.
        /// </summary>
        private IEnumerator OnShowLock(Vector3 pAngle)
        {
            m_IsMoveToDress = true;
            if (!pAngle.Approximately(Vector3.zero, 0.1f) && !pAngle.Approximately(m_CameraTransform.localEulerAngles, 0.1f))
            {
                LeanTween.rotateLocal(m_CameraTransform.gameObject, pAngle, 0.8f);
                yield return new WaitForSeconds(0.8f);
            }
            Augmentations.AsideType asideType = AsideType.None;
            if (m_FirstFlowState.Equals(GameGLDFirstFlowState.Contest))
            {
                asideType = Augmentations.AsideType.MapFtueContest;
            }
            if (asideType != Augmentations.AsideType.None)
            {
                AsideControl.Show(asideType, true);
                while (AsideControl.isShowing)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
            LeanTween.scale(m_GuideMask, Vector3.one, 0.5f);
            yield return new WaitForSeconds(0.5f);
            m_GuideManager = CCGuideManager.Create(m_GuideMask.transform.parent);
            m_GuideManager.ShowHandClick(m_GuideMask.transform.position);
            m_GuideMask.GetComponent<Image>().enabled = false;
            m_IsMoveToDress = false;
            //enabled touch
            if (m_FirstFlowState == GameGLDFirstFlowState.SelectRole || m_FirstFlowState == GameGLDFirstFlowState.DressUpCoupon)
            {
                TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
        }
        /// <summary>
        /// UI raycasts are blocked before the near-instant fade starts.
        /// </summary>
        public void HideGuideLock()
        {
            TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts = false;
            StartCoroutine(OnHideLock(0.01f));
        }
        /// <summary>
        /// Destroys the hand pointer, fades every panel to alpha 0 over pTime, then disables the
        /// mask's own Image. The mask object stays active and m_LockBtnId keeps its value.
        /// </summary>
        private IEnumerator OnHideLock(float pTime = 0.2f)
        {
            if (m_GuideManager != null)
            {
                m_GuideManager.HideHandClick();
                Destroy(m_GuideManager.gameObject);
                m_GuideManager = null;
            }
            for (int i = 0; i < m_GuideMask.transform.childCount; i++)
            {
                Transform child = m_GuideMask.transform.GetChild(i);
                LeanTween.alpha(child.GetComponent<RectTransform>(), 0, pTime);
            }
            yield return new WaitForSeconds(pTime);
            m_GuideMask.GetComponent<Image>().enabled = false;
        }
        /// <summary>
        /// UI raycasts return only once the first flow is over. CheckAside(false) is the same call
        /// that OnCouponStatusHandler uses to show the aside.
        /// </summary>
        public void FinishGuide()
        {
            if (GldControl.StateUnit.IsFirstFlowOver)
            {
                TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
            m_MapCoupon.CheckAside(false);
        }
    }
}
