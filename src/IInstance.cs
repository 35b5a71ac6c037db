/// <summary>
/// Contract for objects with an Awake setup call and an OnDestroy teardown call.
/// </summary>
public interface IInstance
{
    void Awake();

    void OnDestroy();
}
