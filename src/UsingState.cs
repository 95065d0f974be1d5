/// <summary>
/// Marks whether something is in use; NotUse is 0, the default.
/// </summary>
public enum UsingState
{
    NotUse,
    Using
}
