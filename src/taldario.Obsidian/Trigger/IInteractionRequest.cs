using System.Threading.Tasks;
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian.Trigger
{
    public interface IInteractionRequest
    {
        /// <summary>
        /// Completes when the user has answered; returns the same object with the answer.
        /// </summary>
        Task<T> RaiseAsync<T>(T interaction) where T : IInteraction;

        void Raise<T>(T interaction) where T : IInteraction;
    }
}
