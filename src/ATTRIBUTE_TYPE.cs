/// <summary>
/// Lists thirteen attribute kinds; COUNT evaluates to 13, usable for sizing per-attribute arrays.
/// </summary>
public enum ATTRIBUTE_TYPE : int
{
    FACEBOOK,

    SPROUT_DMG,

    BUD_DMG,

    FLOWER_DMG,

    SAPLING_DMG,

    TREE_DMG,

    APPLETREE_DMG,

    SOLARFLARE,

    START_GOLD,

    PLUS_GOLD,

    WATER_WEAK,

    BOSS_WEAK,

    GOLD_SEED,

    COUNT
}
