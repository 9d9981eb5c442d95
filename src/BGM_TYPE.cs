/// <summary>
/// Names two background music tracks, TITLE as 0 and INGAME as 1.
/// </summary>
public enum BGM_TYPE : int
{
    TITLE,

    INGAME,
}
