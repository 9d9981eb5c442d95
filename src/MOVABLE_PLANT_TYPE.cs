/// <summary>
/// Three plant movement kinds, VERTICAL, HORIZON and ALONE, valued 0 to 2.
/// </summary>
public enum MOVABLE_PLANT_TYPE : int
{
    VERTICAL,

    HORIZON,

    ALONE
}
