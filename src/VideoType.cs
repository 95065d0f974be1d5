/// <summary>
/// Seven members, Video0 to Video6, numbered 0 to 6 by default.
/// </summary>
public enum VideoType
{
    Video0,
    Video1,
    Video2,
    Video3,
    Video4,
    Video5,
    Video6
}
