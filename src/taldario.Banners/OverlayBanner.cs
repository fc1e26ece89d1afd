namespace taldario.Banners
{
    /// <summary>
    /// A banner shown by a separate program over the setup window.
    /// </summary>
    public class OverlayBanner : IBanner
    {
        public OverlayBanner(string exePath, string arguments)
        {
            ExePath = exePath;
            Arguments = arguments;
        }

        public string ExePath { get; }
        public string Arguments { get; }
    }
}
