/// <summary>
/// Three byte-backed difficulty levels; COUNT equals 3 and closes the range.
/// </summary>
public enum DIFFICULTY_TYPE : byte
{
    EASY,

    NORMAL,

    HRAD,

    COUNT,
}
