/// <summary>
/// Byte-backed mission categories LEVEL and STAGE; COUNT equals 2 for iteration bounds.
/// </summary>
public enum MISSION_TYPE : byte
{
    LEVEL,

    STAGE,

    COUNT,
}
