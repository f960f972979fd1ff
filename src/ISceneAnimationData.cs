/// <summary>
/// Supplies CCAnimationData items one at a time through GetNextAnimData.
/// </summary>
public interface ISceneAnimationData
{
    CCAnimationData GetNextAnimData();
}
