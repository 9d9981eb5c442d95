/// <summary>
/// Five tutorial steps for buttons and crop planting; COUNT equals 5 and bounds them.
/// </summary>
public enum TUTORIAL_TYPE : int
{
    SEED_BUTTON,

    CROP_PLANTS,

    HELP_BUTTON,

    SCISSORS_BUTTON,

    SOLAR_FLARE_BUTTON,

    COUNT,
}
