/// <summary>
/// Two effect kinds, MERGE as 0 and POWER_UP as 1, with no COUNT member.
/// </summary>
public enum EFFECT_TYPE : int
{
    MERGE,

    POWER_UP,
}
