namespace taldario.Translatable
{
    /// <summary>
    /// Marks a class whose string properties are texts that a language catalog may replace.
    /// </summary>
    public interface ITranslatable
    {
    }
}
