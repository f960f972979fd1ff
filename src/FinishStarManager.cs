/*
 * Plays the end-of-round reward sequence. A star flies into the skill panel that matches the
 * current scene, and that skill's experience bar fills by a random gain, which is added to the
 * main role's skill and saved. Start runs a fixed setup order, then the PlayEffect coroutine
 * drives the timeline with waits and tweens. The tween callbacks share the cur* fields chosen by
 * CheckStatus, and the bar particle's local X follows the fill amount across the -67 to 67 span.
 * When the panel slides back out, ProcessBarFinishedSignal is dispatched and the object destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using TabTale;
using System.Collections.Generic;
using Game;
using ZenmeNia;
using UnityEngine.UI;
using strange.extensions.signal.impl;

// 这个脚本只管理结算的星星动画与经验条动画

public class FinishStarManager : GameView {
    [Inject] public GameGlobalData gameData { get; set; }
    [Inject] public GameGLDControl gldControl { get; set; }
    /// <summary>
    /// Only its X is changed, in CheckProcessPos, to line up with the scene's
    /// GameProcessBarManager.
    /// </summary>
    [SerializeField] Transform processBar;              // 经验条的父节点

    public Image flyStar;                               // 最开始实例化的星星图片
    public Transform DressupEndPos;
    public Transform MakeupEndPos;
    public Transform DanceEndPos;                       // 星星动画的终点位置

    public GameObject dressParticle;                     // 三个技能面板的粒子
    public GameObject makeupParticle;
    public GameObject danceParticle;

    public Image dressFillImage;                         // 三个技能的进度条
    public Image makeupFillImage;
    public Image danceFillImage;

    public Image dressEffectImage;                        // 设置三个技能fill的材质设置image
    public Image makeupEffectImage;
    public Image danceEffectImage;

    public Text dressLvText;                              // 三个技能等级文本
    public Text makeupLvText;
    public Text danceLvText;

    public Transform HideTrans;
    [SerializeField] Transform m_PanelTrans;             // 整个过程读条界面的unit，管理动画效果
    private Vector3 starPos;                             // 面板显示弹出的动画终点

    [SerializeField] ParticleSystem finishPar;           // 开始播放的粒子效果
    [Inject] public ProcessBarFinishedSignal m_FinishedSingal { get; set; }         // 经验条读条结束的信号

    Transform EndPosition;
    /// <summary>
    /// Set to 2 in SetAddProcess. In the level-up branch it is lowered by the time spent filling to
    /// the top, so both fill segments together still take 2 seconds.
    /// </summary>
    float levelDuration;             // 一个技能经验条读取完所有等级时，每一级读取的时间
    /// <summary>
    /// One random value feeds both the level-up test and the actual increase, so both see the same
    /// amount.
    /// </summary>
    int addProgress;                 // 上一个游戏得到的技能总经验
    /// <summary>
    /// With the defaults this is 67 - (-67) = 134, the factor that turns a fill fraction into a
    /// particle X offset.
    /// </summary>
    float distance;                  // 经验条的长度，即粒子的移动长度
    int maxProgress = 50;             // 每一级最大进度
    int minProgress = 15;              // 每一级最小进度
    float parStartPosX = -67f;     // 粒子的起始位置X
    float parEndPosX = 67f;            // 粒子的结束位置X
    Image curFillImage;               // 当前职业的fill的image
    Image curEffectImage;              // 当前职业的effect的image
    ParticleSystem curParticle;        // 当前职业的粒子
    GameObject curParObj;              // 当前职业的粒子物体
    Text curText;                      // 当前职业的等级文本
    GameGLDRoleProfileData m_RoleProfile;          // 用户当前所选职业数据
    string sceneID = string.Empty;     // 场景ID
    TallenorNumericalLevelData m_CurrSkillData;                     // 当前技能数据

    /// <summary>
    /// The order matters. starPos must be captured before the panel is parked at HideTrans, Init
    /// must load the role profile before CheckStatus reads its skills, and distance must be set
    /// before InitParPos uses it.
    /// </summary>
    protected override void Start() {
        base.Start();
        starPos = m_PanelTrans.position;
        m_PanelTrans.position = HideTrans.position;
        Init();
        CheckStatus();
        SetAddProcess();
        CheckProcessPos();
        distance = parEndPosX - parStartPosX;
        InitParPos();
        StartCoroutine(PlayEffect());
        
    }
    // 开始显示飞星星特效时，要保证经验条的位置是居中的
    private void CheckProcessPos() {
        // Only X is copied from the manager, so the bar keeps its own Y and Z.
        GameProcessBarManager processBarManager = FindObjectOfType<GameProcessBarManager>();
        processBar.position = new Vector3(processBarManager.transform.position.x, processBar.position.y, processBar.position.z);
    }

    // 根据场景选择技能面板：换装是dress，比赛是dance，其余（化妆、美发）是makeup
    private void CheckStatus() {
        // Dressup scenes are matched by a name prefix, while Contest is compared as an enum value.
        // Any other scene falls through to the makeup panel.
        sceneID = gameData.CurSceneID.ToString();
        if (sceneID.StartsWith("Dressup")) {
            EndPosition = DressupEndPos; curParObj = dressParticle; curFillImage = dressFillImage;
            curEffectImage = dressEffectImage; curText = dressLvText; m_CurrSkillData = m_RoleProfile.DressSkill;
        }
        else if (gameData.CurSceneID == TallenorSceneID.Contest) {
            EndPosition = DanceEndPos; curParObj = danceParticle; curFillImage = danceFillImage;
            curEffectImage = danceEffectImage; curText = danceLvText; m_CurrSkillData = m_RoleProfile.DanceSkill;
        }
        else {
            EndPosition = MakeupEndPos; curParObj = makeupParticle; curFillImage = makeupFillImage;
            curEffectImage = makeupEffectImage; curText = makeupLvText; m_CurrSkillData = m_RoleProfile.MakeupSkill;
        }
        curParticle = curParObj.GetComponent<ParticleSystem>();
        // The bar starts at the skill's progress before the gain. The glow image copies it so both
        // fills move together.
        curFillImage.fillAmount = m_CurrSkillData.CurrLevelProgress;
        curEffectImage.fillAmount = curFillImage.fillAmount;
        curText.text = "Lvl." + m_CurrSkillData.CurrLevel.ToString();
    }

    // 上一个游戏得到的经验在每级最小与最大进度之间；读完一级用2秒
    private void SetAddProcess() {
        // Unity's integer Random.Range excludes its upper bound, hence the +1, so the gain is 15
        // to 50 inclusive.
        addProgress = Random.Range(minProgress, maxProgress + 1);
        levelDuration = 2f;
    }

    void Init() {
        m_RoleProfile = gldControl.RoleProfileUnit.MainRoleProfile;
    }

    /// <summary>
    /// The fixed waits are 0.5, 0.5, 0.8, 0.2 and 0.2, then levelDuration (2), then 0.5 and 0.5.
    /// With the defaults the finished signal goes out about 5.2 seconds after start.
    /// </summary>
    public IEnumerator PlayEffect() {
        finishPar.Play();
        yield return new WaitForSeconds(0.5f);

        // 飞星星主题面板弹出
        CCAction.Move(m_PanelTrans.gameObject, starPos, 0.5f, LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.5f);

        // 飞星星到达目标位置
        CCAction.MoveX(flyStar.gameObject, EndPosition.position.x, 0.8f, LeanTweenType.easeInQuad);
        CCAction.MoveY(flyStar.gameObject, EndPosition.position.y, 0.8f, LeanTweenType.easeInQuad);
        CCAction.ScaleTo(flyStar.gameObject, new Vector3(0.4f, 0.4f, 0.4f), 0.8f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.8f);

        flyStar.gameObject.SetActive(false);
        TallenorAudio.PlaySound(TallenorAudioID.Skill_Bar, false);
        // The burst particle spawns under the target transform, which is then pulsed to 0.8 scale
        // and back to 0.65.
        TallenorLoad.InstantiateOrCreate("Particle_Star_SkillProcessBar", EndPosition, TallenorLoad.TransStayOption.Non);

        CCAction.ScaleTo(EndPosition.gameObject, Vector3.one * 0.8f, 0.2f, LeanTweenType.linear);                   //星星变大
        yield return new WaitForSeconds(0.2f);
        CCAction.ScaleTo(EndPosition.gameObject, Vector3.one * 0.65f, 0.2f, LeanTweenType.linear);                   //星星变小
        yield return new WaitForSeconds(0.2f);


        // 进度条移动动画
        if (CheckLevelup()) {
            // Time to fill the rest of the current level. It is taken before AddSkillValue,
            // because afterwards CurrLevelProgress refers to the new level. For example, progress
            // 0.6 gives 0.8 s.
            float temptime = (1 - m_CurrSkillData.CurrLevelProgress) * 2;
            AddSkillValue();

            curParticle.Play();
            LeanTween.moveLocalX(curParObj, parEndPosX, temptime);
            // The glow alpha rises toward 0.5, and the clamp holds any overshoot at 0.5.
            LeanTween.value(curEffectImage.gameObject, (percent) => {
                if (percent > 0.5f) {
                    percent = 0.5f;
                }
                curEffectImage.color = new Color(1f, 1f, 1f, percent);
            }, curEffectImage.color.a, 0.5f, temptime);

            LeanTween.value(curFillImage.gameObject, (percent) => {
                if (percent > 1f) {
                    percent = 1f;
                }
                curFillImage.fillAmount = percent;
                curEffectImage.fillAmount = percent;
            }, curFillImage.fillAmount, 1, temptime).setOnComplete(() => {
                // 播放升级音效
                TallenorAudio.PlaySound(TallenorAudioID.Rank_Up, false);

                curFillImage.fillAmount = 0f;
                curEffectImage.fillAmount = 0f;
                curEffectImage.color = new Color(1f, 1f, 1f, 0f);

                // The remaining time goes to the refill from 0. With temptime 0.8, the refill to
                // the new level's progress takes 1.2 s.
                levelDuration -= temptime;
                // The particle jumps back to the left end before moving to the new level's
                // progress.
                curParObj.transform.localPosition = new Vector3(parStartPosX, curParObj.transform.localPosition.y, 0f);
                // CurrLevel already holds the post-gain level, because AddSkillValue ran before
                // the tweens started.
                curText.text = "Lvl." + m_CurrSkillData.CurrLevel.ToString();

                // 设置读条的目标label位置
                float parTargetPosX = parStartPosX + m_CurrSkillData.CurrLevelProgress * distance;
                // The target is parStartPosX + progress * distance. For example, new progress 0.25
                // gives -67 + 0.25 * 134 = -33.5.
                LeanTween.moveLocalX(curParObj.gameObject, parTargetPosX, levelDuration);
                LeanTween.value(curEffectImage.gameObject, (percent) => {
                    if (percent > 0.5f) {
                        percent = 0.5f;
                    }
                    curEffectImage.color = new Color(1f, 1f, 1f, percent);
                }, curEffectImage.color.a, 0.5f, levelDuration);

                LeanTween.value(curFillImage.gameObject, (percent) => {
                    if (percent > 1f) {
                        percent = 1f;
                    }
                    curFillImage.fillAmount = percent;
                    curEffectImage.fillAmount = percent;
                }, 0, m_CurrSkillData.CurrLevelProgress, levelDuration).setOnComplete(() => {
                    // Once the fill finishes, the particle stops and the glow fades out over 0.3
                    // s.
                    curParticle.Stop();
                    LeanTween.value(curEffectImage.gameObject, (percent) => {
                        if (percent < 0) {
                            percent = 0f;
                        }
                        curEffectImage.color = new Color(1f, 1f, 1f, percent);
                    }, curEffectImage.color.a, 0f, 0.3f);
                });
            });
        }
        else {
            // No level boundary is crossed, so the gain is applied first and the bar tweens
            // straight from its old fraction to its new one over the full levelDuration.
            AddSkillValue();

            // 获得经验值
            float targetParPos = parStartPosX + m_CurrSkillData.CurrLevelProgress * distance;
            curParticle.Play();
            LeanTween.moveLocalX(curParObj, targetParPos, levelDuration);
            LeanTween.value(curEffectImage.gameObject, (percent) => {
                if (percent > 0.5f) {
                    percent = 0.5f;
                }
                curEffectImage.color = new Color(1f, 1f, 1f, percent);
            }, curEffectImage.color.a, 0.5f, levelDuration);

            LeanTween.value(curFillImage.gameObject, (percent) => {
                if (percent > 1f) {
                    percent = 1f;
                }
                curFillImage.fillAmount = percent;
                curEffectImage.fillAmount = percent;
            }, curFillImage.fillAmount, m_CurrSkillData.CurrLevelProgress, levelDuration).setOnComplete(() => {
                curParticle.Stop();
                LeanTween.value(curEffectImage.gameObject, (percent) => {
                    if (percent < 0) {
                        percent = 0f;
                    }
                    curEffectImage.color = new Color(1f, 1f, 1f, percent);
                }, curEffectImage.color.a, 0f, 0.3f);
            });
        }
        // levelDuration is still 2 here, because the level-up callback that lowers it only runs
        // temptime seconds later, after this wait has started.
        yield return new WaitForSeconds(levelDuration);

        yield return new WaitForSeconds(0.5f);
        CCAction.Move(m_PanelTrans.gameObject, HideTrans.position, 0.5f, LeanTweenType.easeInBack);
        yield return new WaitForSeconds(0.5f);

        // Listeners learn the bar is done before this object is destroyed.
        m_FinishedSingal.Dispatch();
        close();
    }

    // 根据总经验值与此时对应的等级，计算粒子的初始位置
    private void InitParPos() {
        // For example, fillAmount 0.25 puts the particle at -67 + 134 * 0.25 = -33.5.
        float posX = parStartPosX + distance * curFillImage.fillAmount;
        curParObj.transform.localPosition = new Vector3(posX, curParObj.transform.localPosition.y, 0f);
    }

    // 当前总经验值是否到达升级所需经验值
    private bool CheckLevelup() {
        // The threshold is the sum of the two numbers the level config returns for the current
        // level. Reaching it exactly counts as a level-up.
        Pair<int, int> data = m_CurrSkillData.LevelConfigData.GetLevelData(m_CurrSkillData.CurrLevel);
        return m_CurrSkillData.Value + addProgress >= data.First + data.Second;
    }

    // 把经验值加入一个职业的对应技能，经验值主要从上一个游戏获得
    private void AddSkillValue() {
        // Both branches of PlayEffect call this and then read CurrLevel and CurrLevelProgress to
        // get the post-gain state. The new value is saved at once.
        m_CurrSkillData.Increase(addProgress);
        gldControl.SaveState();
    }

    public void close() {
        // Destroying the GameObject also stops any coroutine still running on it.
        Destroy(gameObject);
    }

}
