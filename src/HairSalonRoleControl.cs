#define _RGB_CHECK_
using Game;
using TabTale;
using ZenmeNia;
using UnityEngine;
using System;
using System.Collections.Generic;

public class HairSalonRoleControl : GameView
{
    [Inject]
    public TallenorRoleControl m_RoleControl { get; set; }

    [Inject]
    public GameGLDControl gldControl { get; set; }

    [SerializeField]
    private Transform m_HairRoot;

    private HairMoveAnimationControl m_MoveHair;
    private HairMoveAnimationControl m_MoveWater;
    private HairSalonDyeWaterHideControl m_DropWater;
    private ParticleSystem m_HairParticle;
    private GameObject m_FakeHair;

    private TallenorRoleEntity m_Role;
    private SkinnedMeshRenderer m_HairRenderer;
    /// <summary>
    /// Main texture of the hair worn when InitCharacter ran; ResetHair puts it back if the hair was
    /// never changed.
    /// </summary>
    private Texture m_OriginTexture;
    /// <summary>
    /// Starts as the originally worn hair id and is replaced only by SetHair with updateKey true.
    /// ResetHair uses it to restore or to save.
    /// </summary>
    private string shape_id;
    /// <summary>
    /// Set by SetHair with updateKey, SetHairColor and SetHairUpdatred; it chooses between
    /// restoring and saving in ResetHair.
    /// </summary>
    public bool hair_updated = false;
    private MeshCollider m_HeadCollider;
    private MeshCollider m_BodyCollider;
    private bool NoDestroy = false;//没有新创建的headCollider


    public HairSalonDyeWaterHideControl HeadWater
    {
        get
        {
            return m_DropWater;
        }
    }
    public SkinnedMeshRenderer HairRenderer
    {
        get
        {
            return m_HairRenderer;
        }
    }

    public TallenorRoleEntity Role
    {
        get
        {
            return m_Role;
        }
    }

    public MeshCollider HeadCollider
    {
        get
        {
            return m_HeadCollider;
        }
    }

    public MeshCollider BodyCollider
    {
        get
        {
            return m_BodyCollider;
        }
    }

    protected override void AddListeners()
    {
        base.AddListeners();
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
    }

    protected override void Start()
    {
        base.Start();
    }

    public void InitCharacter()
    {
        m_Role = m_RoleControl.CurRole;
        m_Role.gameObject.SetActive(true);
        m_Role.Animation.SetCrossEnable(true);
        m_Role.Animation.SetAnimationData(new HairSalonAnimationData());
        m_Role.Animation.SetAnimatorController("hairsalon_animator");
        m_Role.Animation.Play("face_closeeyes");
        m_Role.Animation.SetAutoSwithEnable(false);
        // OnAniFinish removes itself after its first call, so the colliders are built once per
        // InitCharacter.
        m_Role.Animation.m_OnFinishAnimation += OnAniFinish;
        List<string> dressings = m_Role.Dress.GetDressIdsByCategory("hair");
        // Takes the first hair id, so the role must be wearing hair at this point.
        shape_id = dressings[0];
        var hair_data = m_Role.Dress.GetDressItem(shape_id);
        // The texture is read before the hair is replaced, while it still belongs to the original
        // item.
        m_OriginTexture = hair_data.ItemRenderers[0].material.GetTexture("_MainTex");
        // 删除tag
        if (hair_data.ItemHolder.id == "girl_hair_001_001")
        {
            // SetHair(1) builds the id girl_hair_001_001. If that hair is already worn, it is
            // removed first and re-added in the removal callback. With updateKey false, shape_id
            // and hair_updated keep their starting values.
            m_Role.Dress.RemoveDressItem("girl_hair_001_001", () =>
            {
                SetHair(1, false);//tag
            });
        }
        else
        {
            SetHair(1, false);//tag
        }
        
        m_Role.Dress.SetDressItemsActiveByCoverLayer(TallenorDressCoverLayer.Head_Glasses, false);        
        m_Role.Dress.SetDressItemsActiveByCategory("headphone", false);//耳机
        
        // Parented to the head bone so the effect follows the head; ResetHair destroys it.
        m_HairParticle = TallenorLoad.Instantiate<ParticleSystem>("hairParticle", m_Role.Body.GetBone(TallenorRoleBoneID.Head), TallenorLoad.TransStayOption.Non);
    }

    private void OnAniFinish(CCAnimationData data)
    {
        SkinnedMeshRenderer headRenderer = m_Role.Body.GetRenderer(TallenorRoleRendererID.Head);
        // A collider that already exists is reused, and NoDestroy is set so ResetHair leaves it in
        // place.
        MeshCollider existCollider = headRenderer.gameObject.GetComponent<MeshCollider>();
        if (existCollider != null)
        {
            m_HeadCollider = existCollider;
            NoDestroy = true;
        }
        else
        {
            m_HeadCollider = headRenderer.gameObject.AddComponent<MeshCollider>();
            // The skinned head is baked into a new mesh, so the collider matches the pose at the
            // moment the animation finished.
            Mesh bakedMesh = new Mesh();
            headRenderer.BakeMesh(bakedMesh);
            m_HeadCollider.sharedMesh = bakedMesh;
        }
        SkinnedMeshRenderer bodyRenderer = m_Role.Body.GetRenderer(TallenorRoleRendererID.Body);
        // A body collider is always added and uses the renderer's shared mesh directly, without
        // baking.
        m_BodyCollider = bodyRenderer.gameObject.AddComponent<MeshCollider>();
        m_BodyCollider.sharedMesh = bodyRenderer.sharedMesh;
        // Automatic switching was turned off in InitCharacter and is turned back on only after the
        // colliders exist.
        m_Role.Animation.SetAutoSwithEnable(true);
        m_Role.Animation.SwitchAnimation();
        m_Role.Animation.m_OnFinishAnimation -= OnAniFinish;
    }
    
    public void AddMoveHair()
    {
        m_FakeHair = TallenorLoad.Instantiate("hair/blow_hair", m_HairRoot, TallenorLoad.TransStayOption.Non);
        m_MoveHair = m_FakeHair.GetComponent<HairMoveAnimationControl>();
        m_HairRenderer.gameObject.SetActive(false);
    }

    public void RemoveMoveHair()
    {
        if (m_FakeHair!=null)
        {
            m_FakeHair.gameObject.SetActive(false);
        }
        m_HairRenderer.gameObject.SetActive(true);
    }

    public void AddMoveWater()
    {
        // The water prefab also provides m_DropWater, which is exposed as HeadWater for the water
        // control.
        GameObject obj = TallenorLoad.Instantiate("hair/blow_water", m_HairRoot, TallenorLoad.TransStayOption.Local);
        m_MoveWater = obj.GetComponentInChildren<HairMoveAnimationControl>();
        m_DropWater= obj.GetComponentInChildren<HairSalonDyeWaterHideControl>();
    }

    public void PlayBlowAnimation(HailsalonAnimationType type)
    {
        switch (type)
        {
            case HailsalonAnimationType.Start:
                m_MoveWater.beginStart();
                m_MoveHair.beginStart();
                break;
            case HailsalonAnimationType.End:
                m_MoveWater.beginEnd();
                m_MoveHair.beginEnd();
                break;
        }
    }

    public void PlayFinishedEffect()
    {
        // Simulate(0) resets the system to time zero, so each call restarts the effect from the
        // start.
        m_HairParticle.Simulate(0);
        m_HairParticle.Play();
    }

    public void SetHair(int index, bool updateKey=true)
    {
        // For example, index 3 gives girl_hair_003_001.
        string hair_id = "girl_hair_" + index.ToString("D3") + "_001";
        m_Role.Dress.AddDressItem(hair_id, (TallenorDressItemModelSet modelSet) =>
        {
            // m_HairRenderer changes only when this callback runs.
            m_HairRenderer = modelSet.ItemRenderers[0];
        }
        );
        if (updateKey)
        {
            shape_id = hair_id;
            hair_updated = true;
        }
    }

    private void SetHair(string id)
    {
        m_Role.Dress.AddDressItem(id, (TallenorDressItemModelSet modelSet) =>
        {
            m_HairRenderer = modelSet.ItemRenderers[0];
        }
        );
    }

    public void SetHairColor(int index)
    {
        Color color = HairSalonData.Instance.GetChangeColorByIndex(index);
        // Using .material changes an instance of the material for this renderer, not the shared
        // asset.
        m_HairRenderer.material.SetColor("_Color", color);
        hair_updated = true;
    }

    public void SetHairUpdatred()
    {
        hair_updated = true;
    }

    public void ResetHair()
    {
        RemoveMoveHair();
        // With no change made, the original hair and texture are restored. Otherwise the styling
        // state is updated instead.
        if (!hair_updated)
        {
            SetHair(shape_id);
            m_HairRenderer.material.SetTexture("_MainTex", m_OriginTexture);
        }
        else
        {
            gldControl.StateUnit.UpdateStylingState(Game.GameGLDStylingStateType.HairStyle, string.Empty, true);
        }

        if (m_HairParticle!=null)
        {
            UnityEngine.Object.Destroy(m_HairParticle.gameObject);
        }
                                
        m_Role.Dress.SetDressItemsActiveByCoverLayer(TallenorDressCoverLayer.Head_Glasses, true);
        m_Role.Dress.SetDressItemsActiveByCategory("headphone", true);//耳机
        // Only a head collider added by OnAniFinish is destroyed, with the mesh baked for it.
        if (m_HeadCollider != null && !NoDestroy)
        {
            Destroy(m_HeadCollider.sharedMesh);
            Destroy(m_HeadCollider);
        }
        if (m_BodyCollider!=null)
        {
            Destroy(m_BodyCollider);
        }
        if (hair_updated)
        {
            // Saves the changed hair under this role's key, using the hair id held in shape_id.
            SaveHair(GetSaveKeyByRole(m_Role), m_HairRenderer.material, shape_id);
        }
    }

    public static void SaveHair(TallenorRoleEntity role)
    {
        var hair_model_sets = role.Dress.GetDressItemsByCategory("hair");
        // Nothing is saved if no hair item or renderer exists.
        if (hair_model_sets.Count == 0) return;
        var model_set = hair_model_sets[0];
        if (model_set.ItemRenderers.Count == 0) return;
        SaveHair(GetSaveKeyByRole(role), model_set.ItemRenderers[0].material, model_set.ItemHolder.id);
    }

    private static void SaveHair(string key, Material mat, string hair_id)
    {
        // The file and the PlayerPrefs entry share one name: the texture goes to a file and the
        // hair id to the PlayerPrefs string.
        string file_name = "hairsalon_hair_" + key;
        var tex = mat.GetTexture("_MainTex") as Texture2D;
        CCShot.SaveTextureToPersistentDataPath(tex, file_name);
        PlayerPrefs.SetString(file_name, hair_id);
    }

    public static bool IsSavedHair(TallenorRoleEntity role)
    {
        string key = "hairsalon_hair_" + GetSaveKeyByRole(role);
        return PlayerPrefs.HasKey(key);
    }

    public static void LoadHair(TallenorRoleEntity role)
    {
        string key = "hairsalon_hair_" + GetSaveKeyByRole(role);
        string curr_hair_id = role.Dress.GetDressIdsByCategory("hair")[0];
        string expect_hair_id = PlayerPrefs.GetString(key);
        // The saved texture is applied only while the role still wears the same hair id it was
        // saved with.
        if (curr_hair_id != expect_hair_id) return;
        var target_mat = role.Dress.GetDressItem(curr_hair_id).ItemRenderers[0].material;
        string target_path = CCShot.GetTexturePersistentDataPath(key); 
        if (!System.IO.File.Exists(target_path)) return;
        var buffer = System.IO.File.ReadAllBytes(target_path);
        // The 512 by 512 size is only a starting value; LoadImage resizes the texture to the image
        // it decodes.
        Texture2D tex = new Texture2D(512, 512);
        tex.LoadImage(buffer);
        target_mat.SetTexture("_MainTex", tex);
    }

    public static string GetSaveKeyByRole(TallenorRoleEntity role)
    {
        // For example, a record key a|b becomes a_b, giving the name hairsalon_hair_a_b.
        string key = role.DressRecrodKey.Replace("|", "_");
        return key;
    }

    public static void DestroyHair(TallenorRoleEntity role)
    {
        string curr_hair_id = role.Dress.GetDressIdsByCategory("hair")[0];
        var target_item = role.Dress.GetDressItem(curr_hair_id).ItemRenderers[0].material;
        var target_texture = target_item.GetTexture("_MainTex");
        // Destroys the texture on the current hair's material, such as one created by LoadHair.
        if (target_texture != null)
        {
            Destroy(target_texture);
        }
    }

    public void SetPoseEnable(bool enable)
    {
        // Expects the scene animation data to be the HairSalonAnimationData set in InitCharacter.
        var animData = m_Role.Animation.SceneAnimData as HairSalonAnimationData;
        animData.SetPoseEnable(enable);
    }
}
