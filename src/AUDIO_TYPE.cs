/// <summary>
/// Two int-backed audio channel kinds; COUNT equals 2 for sizing per-channel data.
/// </summary>
public enum AUDIO_TYPE : int
{
    BGM,

    EFFECT,

    COUNT
}
