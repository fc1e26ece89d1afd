using System;
using System.Windows;

namespace taldario.Banners
{
    /// <summary>
    /// A banner shown inside a setup page; its element is built on first use.
    /// </summary>
    public class InlineBanner : IBanner
    {
        public InlineBanner(Lazy<UIElement> uiElement)
        {
            UiElement = uiElement;
        }

        public Lazy<UIElement> UiElement { get; }
    }
}
