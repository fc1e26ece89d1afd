namespace taldario.Obsidian.Interaction
{
    /// <summary>
    /// Marks an object that asks the user something; the answer is written back into it.
    /// </summary>
    public interface IInteraction
    {
    }
}
