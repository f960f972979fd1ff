/// <summary>
/// Five members a contest stage state supplies: play, enable flag, event, lock type, key.
/// </summary>
public interface IContestStageState
{
    void PlayWithType(ContestStageType type);
    bool GetEnable();
    void PlayEvent();
    ContestStageLockType GetLockType();
    string GetFlurryKey();
}
