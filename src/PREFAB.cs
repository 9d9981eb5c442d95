/// <summary>
/// Contract requiring a void, argument-free Escape method on each implementing prefab object.
/// </summary>
public interface PREFAB
{
    void Escape();
}
