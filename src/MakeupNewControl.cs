/*
 * Applies makeup chosen from item buttons on top of the base makeup control. Clicking an eyebrow
 * or eye item dresses the current role with an id built from the item index. Dragging an item
 * hands its data to the base class for painting, and the paint hooks stop the finger guide, grant
 * achievement gold and record history. m_MakeupHistory holds the distinct ids applied through both
 * paths, and its third entry starts a button tween. Init borrows the shared eye executor from
 * MakeupRoleData into ControlExecutorDic under Head_Layer2, and PlayEndClear gives it back before
 * clearing the others.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenmeNia;
using Game;
using TabTale;
using UnityEngine;

public class MakeupNewControl : TallenorMakeupControl
{
    private MakeupItemButton m_SelectedButton;
    private MakeupItemButton m_CurDragButton;

    [SerializeField]
    private MakeupEffectControl m_EffectControl;
    [SerializeField]
    private GameMakeupUIControl m_UIControl;
    private TallenorRoleBody Role;
    private string DressID;

    [Inject]
    public MakeupItemClickSignal makeupItemClickSignal { get; set; }
    [Inject]
    public MakeupItemDragStartSignal itemDragStartSignal { get; set; }
    [Inject]
    public GoldUpdateSignal goldUpdateSignal { get; set; }
    [Inject]
    public ProcessBarAddSignal m_ProcessAddSignal { get; set; }
    [Inject]
    public GameGlobalData GlobalData { get; set; }
    [Inject]
    public TallenorRoleControl roleControl { get; set; }
    protected override void AddListeners()
    {
        base.AddListeners();
        makeupItemClickSignal.AddListener(OnMakeupItemClick);
        itemDragStartSignal.AddListener(OnItemDragStart);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        makeupItemClickSignal.RemoveListener(OnMakeupItemClick);
        itemDragStartSignal.RemoveListener(OnItemDragStart);
    }

    public override void Init(TallenorRoleBody roleBody)
    {
        Role = roleBody;
        // When MakeupRoleData holds a shared eye executor, it is set to canvas layer 0 in the eye
        // scene or layer 1 in the face scene, and its patting is cleared.
        if (MakeupRoleData.Instance.MakeupEyeControlExecutorBase!=null)
        {
            if (GlobalData.CurSceneID==TallenorSceneID.MakeupEyes)
            {
                MakeupRoleData.Instance.MakeupEyeControlExecutorBase.PaintKit.SetCurrentCanvasLayer(0);
            }
            if (GlobalData.CurSceneID==TallenorSceneID.MakeupFace)
            {
                MakeupRoleData.Instance.MakeupEyeControlExecutorBase.PaintKit.SetCurrentCanvasLayer(1);
            }
            MakeupRoleData.Instance.MakeupEyeControlExecutorBase.ClearPatting();
            // The executor is registered before base.Init runs, so the entry is already in place
            // during base setup.
            ControlExecutorDic.Add(TallenorMakeupPaintLayer.Head_Layer2,MakeupRoleData.Instance.MakeupEyeControlExecutorBase);
        }
        base.Init(roleBody);
    }

    public void OnMakeupItemClick(MakeupItemButton button)
    {

        // Every category other than Eyebrow maps to the eyeball prefix.
        string Category;
        if (button.MakeupItemData.Category == TallenorMakeupCategory.Eyebrow)
        {
            Category = "eyebrow";
        }
        else 
        {
            Category = "eyeball";
        }

        // The index becomes 1-based and padded to three digits: m_Index 0 gives eyebrow_001, and
        // m_Index 11 gives eyeball_012.
        DressID = string.Format("{0}_{1:D3}", Category, button.MakeupItemData.m_Index + 1);
        if (roleControl.CurRole.Dress.ItemIsDressed(DressID))
        {
            // Clicking an item that is already worn does nothing: no selection, history or effect.
            return;
        }
        else
        {
            roleControl.CurRole.Dress.AddDressItem(DressID);
            SetSelectButton(button);
            PlayPaintEndEffectNew(DressID);
            OnItemButtonWork(button);
        }
        
    
    }

    private void OnItemDragStart(MakeupItemButton button)
    {
        m_CurDragButton = button;
        SetItemData(button.MakeupItemData);
    }

    public override void PlayPaintEffect()
    {
        base.PlayPaintEffect();
        // When painting starts, any finger guide shown for the drag ends.
        GetComponentInChildren<MakeupGuideControl>().StopFinger();
    }
    public override void PlayPaintEndEffect()
    {
        base.PlayPaintEndEffect();
        // Painted ids use the enum name and an unpadded index, so Cheek with index 2 gives
        // Cheek_2, unlike the padded dress ids from clicks. Both kinds go into the same history.
        string id = m_CurrItemData.Category.ToString() + "_" + m_CurrItemData.m_Index.ToString();
        int added = 0;
        // Gold is dispatched only when the achievement call reports success, using the amount it
        // returns.
        if (GameCenterData.Instance.SetMakeUpAchievements(id, out added))
        {
            goldUpdateSignal.Dispatch(added, false);
        }
        if (!m_MakeupHistory.Contains(id))
        {
            m_MakeupHistory.Add(id);
            // The tween fires when the third distinct id arrives. Later ids do not repeat it here.
            if (m_MakeupHistory.Count == 3)
            {
                GetComponentInChildren<TallenorUITweenScaleButton>().PlayTweenScale();
            }
        }
    }
    public void PlayPaintEndEffectNew(string ID)
    {
        if (!m_MakeupHistory.Contains(ID))
        {
            m_MakeupHistory.Add(ID);
            if (m_MakeupHistory.Count == 3)
            {
                GetComponentInChildren<TallenorUITweenScaleButton>().PlayTweenScale();
            }
        }
    }
    public bool one = true;
    protected override void PlayFaceEffect()
    {
        base.PlayFaceEffect();
        // The coin sound plays on the first face effect only, for each instance, because one stays
        // false afterwards.
        if (one)
        {
            one = false;
            TallenorAudio.PlaySound(TallenorAudioID.Open_Coins);
        }
    }
    public static void SetRandomEye(TallenorRoleEntity role)
    {
        // Integer Random.Range excludes its upper bound, so ids run from eyeball_001 to
        // eyeball_010.
        role.Dress.AddDressItem(string.Format("eyeball_{0:D3}", UnityEngine.Random.Range(1, 11)));
    }

    public static void SetRandomEyebrow(TallenorRoleEntity role)
    {
        role.Dress.AddDressItem(string.Format("eyebrow_{0:D3}", UnityEngine.Random.Range(1, 11)));
    }

    public bool IsRoleMakeuped()
    {
        return m_MakeupHistory.Count != 0;
    }

    public void SetCurDragButton(MakeupItemButton button)
    {
        m_CurDragButton = button;
        SetItemData(button.MakeupItemData);
    }

    private void OnItemButtonWork(MakeupItemButton button)
    {
        // Data already held in MakeupRoleData is skipped, so selecting it again replays no effect.
        if (MakeupRoleData.Instance.ContainsData(button.MakeupItemData))
        {
            return;
        }
        MakeupRoleData.Instance.SetData(button.MakeupItemData);
        SetSelectButton(button);
        m_EffectControl.Play(button.MakeupItemData.Category);
    }

    public void SetSelectButton(MakeupItemButton button)
    {
        if (button == null)
        {
            return;
        }
        // The new button is selected before the old one is released. Pressing the same button
        // again keeps it selected.
        button.SetSelected();
        if (m_SelectedButton != null && m_SelectedButton != button)
        {
            m_SelectedButton.SetUnselected();
        }
        m_SelectedButton = button;
    }

    protected override void OnClear(TallenorMakeupCategory _category)
    {
        // Nothing happens when the category is already at its default index 0.
        if (MakeupRoleData.Instance.ContainsData(_category, 0))
        {
            return;
        }

        // Eyebrow and eye colour are reset by dressing their first item. Other categories wipe the
        // current executor's paint.
        if (_category == TallenorMakeupCategory.Eyebrow)
        {
            roleControl.CurRole.Dress.AddDressItem("eyebrow_001");
        }
        else if (_category == TallenorMakeupCategory.Eyecolor)
        {
            roleControl.CurRole.Dress.AddDressItem("eyeball_001");
        }
        else
        {
            m_CurrControlExecutor.ClearPatting();
        }

        MakeupRoleData.Instance.SetData(_category, 0);
        MakeupItemButton button = m_UIControl.GetItemButton(_category, 0);
        SetSelectButton(button);
        m_EffectControl.Play(_category);
        PlayFaceEffect();
    }

    public void ClearAll()
    {
        if (m_MakeupHistory.Count == 0)
        {
            return;
        }
        StartCoroutine(ClearIE());
    }

    /// <summary>
    /// Executors are cleared one per 0.01 s wait rather than all in a single frame.
    /// </summary>
    private IEnumerator ClearIE()
    {
        foreach (var layerExecutor in ControlExecutorDic)
        {
            if (layerExecutor.Key==TallenorMakeupPaintLayer.Eye)
            {
                // The eye reset runs only after some item click has set DressID.
                if (DressID != null)
                {
                    roleControl.CurRole.Dress.AddDressItem("eyeball_001");
                    MakeupRoleData.Instance.SetData(TallenorMakeupCategory.Eyecolor, 0);
                    MakeupItemButton button = m_UIControl.GetItemButton(TallenorMakeupCategory.Eyecolor, 0);
                    SetSelectButton(button);
                }
            }
            else if (layerExecutor.Key == TallenorMakeupPaintLayer.EyeBrow)
            {
                if (DressID != null)
                {
                    roleControl.CurRole.Dress.AddDressItem("eyebrow_001");
                    MakeupRoleData.Instance.SetData(TallenorMakeupCategory.Eyebrow, 0);
                    MakeupItemButton button = m_UIControl.GetItemButton(TallenorMakeupCategory.Eyebrow, 0);
                    SetSelectButton(button);
                }
            }

            else if (layerExecutor.Key == TallenorMakeupPaintLayer.Head_Layer1)
            {
                // Both canvas layers of this head executor are cleared. If it is the executor in
                // use and has texture paint data, its canvas layer is then set back to the
                // category's paintLayerId so painting continues on the right layer.
                layerExecutor.Value.PaintKit.SetCurrentCanvasLayer(0);
                layerExecutor.Value.ClearPatting();
                layerExecutor.Value.PaintKit.SetCurrentCanvasLayer(1);
                layerExecutor.Value.ClearPatting();
                if (m_CurrControlExecutor == layerExecutor.Value)
                {
                    if (m_CurrCategoryData.PaintData is TallenorMakeupCategoryPaintData_PaintTexture)
                    {
                        int layerID = ((TallenorMakeupCategoryPaintData_PaintTexture)m_CurrCategoryData.PaintData).paintLayerId;
                        m_CurrControlExecutor.PaintKit.SetCurrentCanvasLayer(layerID);
                    }
                }
            }
            else
            {
                // Any other layer, Head_Layer2 included, just has its paint cleared.
                layerExecutor.Value.ClearPatting();
            }
            yield return new WaitForSeconds(0.01f);
        }
    }


    public void PlayEndClear()
    {

        foreach (var layer in ControlExecutorDic.Keys)
        {
            if (layer == TallenorMakeupPaintLayer.Head_Layer2)
            {
                // The borrowed executor is returned to MakeupRoleData and removed, so the Clear
                // calls below do not touch it. The loop breaks right after Remove so it does not
                // keep going over the changed collection.
                MakeupRoleData.Instance.MakeupEyeControlExecutorBase = ControlExecutorDic[layer];
                ControlExecutorDic.Remove(layer);
                break;
            }
        }
        foreach (var item in ControlExecutorDic.Values)
        {
            item.Clear();
        }
        ControlExecutorDic.Clear();
    }
}
