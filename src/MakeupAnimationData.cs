/*
 * Picks the next face animation. Three calls in a row return standby, and the fourth returns a
 * random pose and shows the tooth object. While switching is disabled, only standby plays and the
 * tooth stays hidden.
 */
using System.Collections.Generic;
using Game;

public class MakeupAnimationData : ISceneAnimationData
{
    private CCAnimationData m_StandbyData;
    private List<CCAnimationData> m_PoseData;
    
    public MakeupAnimationData()
    {
        m_StandbyData = GameAnimatorData.Face_standby;
        m_PoseData = new List<CCAnimationData>
        {
            GameAnimatorData.Face_happylook,
            GameAnimatorData.Face_nod,
            GameAnimatorData.Face_sing,
        }; 
    }
    int PlaysNum = 3;
    bool switchDisabled;
    
    
    public CCAnimationData GetNextAnimData()
    {
        if(switchDisabled == true)
        {
            GameMakeupSceneManage.Tooth.SetActive(false);
            return m_StandbyData;
        }
        if( PlaysNum > 0 )
        {
            PlaysNum--;
            GameMakeupSceneManage.Tooth.SetActive(false);
            return m_StandbyData;
        }
        if(PlaysNum <= 0)
        {
           // Resetting to 3 repeats the cycle of three standby returns and one pose.
           PlaysNum = 3;
           GameMakeupSceneManage.Tooth.SetActive(true);
           // The integer Random.Range excludes its upper bound, so any pose index can come.
           return m_PoseData[UnityEngine.Random.Range(0, m_PoseData.Count)];
        }
        GameMakeupSceneManage.Tooth.SetActive(false);
        return m_StandbyData; 
    }

    /// <summary>
    /// Disabling leaves PlaysNum unchanged, so turning switching back on resumes the count where it
    /// stopped.
    /// </summary>
    public void SetEnableSwitch(bool OnOff)
    {
        switchDisabled = !OnOff;
    }
}
