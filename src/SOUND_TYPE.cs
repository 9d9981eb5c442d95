/// <summary>
/// Nine int-backed sound effect kinds; COUNT equals 9 for sizing sound tables.
/// </summary>
public enum SOUND_TYPE : int
{
    BUTTON,

    SET_PLANT,

    MERGED,

    LEVEL_UP,

    REMOVE_PLANT,

    STAGE_START,

    SOLAR_FLARE,

    GAMEOVER,

    DUSTBIN,

    COUNT
}
