/// <summary>
/// Selects English or Chinese; English is the default value 0.
/// </summary>
public enum Language
{
    English,
    Chinese
}
