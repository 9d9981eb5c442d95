/// <summary>
/// Byte-backed water kinds NORMAL, MINIBOSS and BOSS; COUNT equals 3 and ends the range.
/// </summary>
public enum WATER_TYPE : byte
{
    NORMAL,

    MINIBOSS,

    BOSS,

    COUNT,
}
