/// <summary>
/// Two supported languages, ENGLISH as 0 and KOREAN as 1, int-backed.
/// </summary>
public enum LANGUAGE : int
{
    ENGLISH,

    KOREAN,
}
