using System;
using System.Threading.Tasks;
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian.Trigger
{
    public class InteractionRequest : IInteractionRequest
    {
        /// <summary>
        /// Set by the window that shows interactions; its task completes when the user has answered.
        /// </summary>
        public Func<IInteraction, Task> ShowInteraction { get; set; }

        public async Task<T> RaiseAsync<T>(T interaction) where T : IInteraction
        {
            await ShowInteraction(interaction);
            return interaction;
        }

        public void Raise<T>(T interaction) where T : IInteraction
        {
            _ = RaiseAsync(interaction);
        }
    }
}
