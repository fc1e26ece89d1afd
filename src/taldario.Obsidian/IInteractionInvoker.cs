/*
 * Declares showing an interaction to the user, generic over its type.
 */
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian
{
    public interface IInteractionInvoker
    {
        void Invoke<T>(T interaction) where T : IInteraction;
    }
}
