/// <summary>
/// Lets a receiver be handed one value of type TData through SetData.
/// </summary>
public interface IModalDataReceiver<TData>
{
    void SetData(TData data);
}
