/*
 * Popup for picking a contest stage, shown through the static Create. Start writes the title,
 * hooks the rotate button's drag to spin the current role, and builds a live preview of that role.
 * A separate camera renders into a RenderTexture shown in a RawImage. When the scale-in finishes,
 * item check marks play one by one before touch is re-enabled, and the guide hand appears during
 * the guide. Save clears InReady and closes the popup; ClosePopup then dispatches the selected
 * stage. Clean frees the preview objects and hides the role.
 */
using UnityEngine;
using System.Collections;
using Game;
using Augmentations;
using TabTale;
using ZenmeNia;
using System;
using UnityEngine.UI;

public class ContestSelectSceneControl : TallenorGenericPopupBase
{
    [SerializeField] RawImage m_RawIamge;
    [SerializeField] Text m_TittleText;
    Camera m_RawCamera;
    RenderTexture m_RenderTexture;
    [SerializeField] ContestSelectSceneItem[] items;
    GameObject rotateGuide;
    [SerializeField] TallenorTweenScale readyAnim;
    [SerializeField] GameObject m_MainPopup;
    [Inject] public ContestSelectStageSingal selectStageSingal { get; set; }
    [Inject] public TallenorRoleControl m_RoleControl { get; set; }
    [Inject] public GameGLDControl gldControl { get; set;}
    [Inject] public TallenorStoreUpdateStateSignal m_StoreUpdateSingal { get; set; }
    AsideControl m_TalkControl;

    public static void Create()
    {
        TallenorMainController.ShowPopup("contest_select_scene", IModalMaskType.Masked, TallenorAudioID.None);
    }

    protected override void Start()
    {
        base.Start();
        m_TittleText.text = string.Format("\"{0}\" {1}", ContestData.SelectedStage.GetTittleName(), GameLocalization.Get("Place"));
        GetComponentInChildren<ContestSelectSceneRotateButton>().onRotate = OnSceneDrag;
        InitRawImage();
        initReadyButton();
    }

    void ShowGuide()
    {
        if (!ContestData.InGuide) {
            return;
        }
        CCGuideManager guide = CCGuideManager.Create(readyAnim.transform);
        guide.ShowHandClick(readyAnim.transform.position);
        guide.transform.SetLocal_Y(-20);
    }

    void InitRawImage()
    {
        GameObject rawCameraObject = new GameObject("Raw_Camera");
        // The camera sits at x -20, the x the role is moved to, so it frames the role; the far
        // clip plane of 3 limits it to nearby geometry.
        rawCameraObject.transform.position = new Vector3(-20, 1.26f, 2.05f);
        rawCameraObject.transform.localEulerAngles = new Vector3(10.94f, -180, 0);
        m_RawCamera = rawCameraObject.AddComponent<Camera>();
        m_RawCamera.farClipPlane = 3f;
        m_RawCamera.fieldOfView = 51f;
        m_RawCamera.backgroundColor = new Color(1, 1, 1, 0);

        m_RoleControl.CurRole.gameObject.SetActive(true);
        m_RoleControl.CurRole.transform.position = new Vector3(-20, 0, 0);
        m_RoleControl.CurRole.Animation.SetAnimatorController("contest_animator");
        ContestAnimationData data = new ContestAnimationData();
        data.SetPoseEnable(false);
        m_RoleControl.CurRole.Animation.SetAnimationData(data);
        m_RoleControl.CurRole.Animation.SwitchAnimation();
        // A 24-bit depth buffer with 2x anti-aliasing. Clean destroys this texture and the camera
        // object.
        m_RenderTexture = new RenderTexture(600, 1024, 24, RenderTextureFormat.ARGB32);
        m_RenderTexture.antiAliasing = 2;
        m_RenderTexture.Create();
        m_RawCamera.targetTexture = m_RenderTexture;
        m_RawIamge.texture = m_RenderTexture;
        m_RawIamge.gameObject.SetActive(true);

        // The rotate arrow is placed at the role's position; Clean destroys it.
        rotateGuide = TallenorLoad.InstantiateOrCreate("character_rotate_arrow_contest", null, TallenorLoad.TransStayOption.Local);
        rotateGuide.transform.position = m_RoleControl.CurRole.transform.position;
    }

    protected override void OnButtonClickWithButtonId(TallenorUIButtonID buttonID)
    {
        base.OnButtonClickWithButtonId(buttonID);
        if (buttonID == TallenorUIButtonID.Popup_Save)
        {
            ContestData.InReady = false;
            // Marks the close as a save so ClosePopup dispatches the stage only then, not on a
            // plain close.
            onSaveClick = true;
            CloseBtnClick();
        }
    }

    bool onSaveClick;
    protected override void ClosePopup()
    {
        base.ClosePopup();
        if (onSaveClick) {
            selectStageSingal.Dispatch(ContestData.SelectedStage);
        }
    }

    protected override void Clean()
    {
        base.Clean();
        m_RawIamge.texture = null;
        if (m_RenderTexture != null){
            UnityEngine.Object.Destroy(m_RenderTexture);
        }
        if (m_RawCamera != null){
            UnityEngine.Object.Destroy(m_RawCamera.gameObject);
        }


        // Resets the rotation from dragging so the role is not left turned, then hides it.
        m_RoleControl.CurRole.transform.localEulerAngles = Vector3.zero;
        m_RoleControl.CurRole.gameObject.SetActive(false);

        if (rotateGuide != null){
            UnityEngine.Object.Destroy(rotateGuide.gameObject);
        }


    }

    void OnSceneDrag(UnityEngine.EventSystems.PointerEventData pDragGesture)
    {
        // Horizontal drag is turned into Y rotation at half a degree per unit of delta, negated: a
        // drag of 40 to the right turns the role by -20 degrees.
        m_RoleControl.CurRole.transform.Rotate(0f, -pDragGesture.delta.x * 0.5f, 0);
    }

    protected override void ShowPopup()
    {
        // Touch stays off through the scale-in and the check-mark sequence; only the end of
        // CheckMarkAnim turns it back on.
        m_MainController.TouchEnable = false;
        m_ScaleParent.transform.localScale = Vector3.zero;
        gameObject.SetActive(true);
        LeanTween.scale(m_ScaleParent, Vector3.one, mNormalAniTime)
            .setEase(LeanTweenType.easeInOutSine)
            .setIgnoreTimeScale(true)
            .setOnComplete(()=>
            {
                Onshow();
                ShowGuide();
            });

    }

    void Onshow(){
        StartCoroutine(CheckMarkAnim());
        if (IsNoReady())
        {
            // The aside appears only when no item is finished. It is kept so closing can hide it
            // and OnDestroy can remove it.
            m_TalkControl = AsideControl.Create(AsideType.Contest_SelectScene, true);
        }
    }

    /// <summary>
    /// Waits 0.3 s, then 0.2 s after each item whose showCheckMark returns true: three such items
    /// take 0.9 s before touch returns.
    /// </summary>
    IEnumerator CheckMarkAnim()
    {
        yield return new WaitForSeconds(0.3f);
        foreach(var v in items)
        {
            if (v.showCheckMark()){
                yield return new WaitForSeconds(0.2f);
            }
        }

        m_MainController.TouchEnable = true;
    }

    /// <summary>
    /// True when every item is finished; with no items both this and IsNoReady return true.
    /// </summary>
    bool isAllReady()
    {
        foreach (var v in items){
            if (!v.IsFinish){
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True when no item is finished.
    /// </summary>
    bool IsNoReady()
    {
        foreach (var v in items)
        {
            if (v.IsFinish)
            {
                return false;
            }
        }
        return true;
    }

    void initReadyButton()
    {
        // The ready tween runs only when every item is finished.
        if (isAllReady())
        {
            readyAnim.enabled = true;
        }
        else
        {
            readyAnim.enabled = false;
        }
    }

    protected override void CloseBtnClick()
    {
        base.CloseBtnClick();
        if (m_TalkControl != null){
            m_TalkControl.HideAside();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (m_TalkControl != null)
        {
            Destroy(m_TalkControl.gameObject);
        }
    }
}
