/// <summary>
/// Maps a source text to its localized form, one string at a time.
/// </summary>
public interface ILocalizerStrategy
{
    string Localize(string originalText);
}
