using System.Windows;

namespace taldario.Banners.Helper
{
    /// <summary>
    /// Gives the banners the setup window, which an overlay banner may hide while it runs.
    /// </summary>
    public interface IWindowHandleProvider
    {
        /// <summary>
        /// Set by the window it serves.
        /// </summary>
        Window Window { get; set; }

        void UnHideMainWindow();
    }
}
