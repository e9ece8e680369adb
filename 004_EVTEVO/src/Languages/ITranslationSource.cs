namespace EVTEVO.Languages
{
    /// <summary>
    /// A source of translated phrases; it gives the phrase itself when it has no translation.
    /// </summary>
    public interface ITranslationSource
    {
        string GetString(string phrase);
        string GetString(string phrase, string cultureString);
    }
}
