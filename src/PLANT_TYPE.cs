/// <summary>
/// Six byte-backed plant kinds in declared order; COUNT equals 6, bounding loops and arrays.
/// </summary>
public enum PLANT_TYPE : byte
{
    SPROUT,

    BUD,

    FLOWER,

    SAPLING,

    TREE,

    APPLETREE,

    COUNT,
}
