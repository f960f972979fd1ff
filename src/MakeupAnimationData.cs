using System.Collections.Generic;

/// <summary>
/// Cycles three standby clips, then one random pose with teeth shown, then repeats.
/// </summary>
public class MakeupAnimationData : ISceneAnimationData
{
    private CCAnimationData m_StandbyData;
    private List<CCAnimationData> m_PoseData;
    
    public MakeupAnimationData()
    {
        m_StandbyData = Game.GameAnimatorData.Face_standby;
        m_PoseData = new List<CCAnimationData>
        {
            Game.GameAnimatorData.Face_happylook,
            Game.GameAnimatorData.Face_nod,
            Game.GameAnimatorData.Face_sing,
        }; 
    }
    int PlaysNum = 3;
    bool back;
    
    
    public CCAnimationData GetNextAnimData()
    {
        // While disabled, this always returns standby with teeth hidden and leaves the countdown
        // untouched.
        if(back == true)
        {
            Game.GameMakeupSceneManage.Tooth.SetActive(false);
            return m_StandbyData;
        }
        if( PlaysNum > 0 )
        {
            PlaysNum--;
            Game.GameMakeupSceneManage.Tooth.SetActive(false);
            return m_StandbyData;
        }
        if(PlaysNum <= 0)
        {
           PlaysNum = 3;
           Game.GameMakeupSceneManage.Tooth.SetActive(true);
           // The integer Random.Range excludes its upper bound, giving 0 to 2. The 3 must track
           // m_PoseData.Count.
           return m_PoseData[UnityEngine.Random.Range(0,3)];
        }
        Game.GameMakeupSceneManage.Tooth.SetActive(false);
        return m_StandbyData; 
    }

    public void SetEnableSwitch(bool OnOff)
    {
        // Passing false freezes the character on standby.
        back = !OnOff;
    }
}
