namespace taldario.PDFCreator.Setup.GUI.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager _resourceManager;

        internal static System.Resources.ResourceManager ResourceManager =>
            _resourceManager ??= new System.Resources.ResourceManager("taldario.PDFCreator.Setup.GUI.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Campaign name sent with the install statistics and handed to PDF Architect.
        /// </summary>
        internal static string Campaign => ResourceManager.GetString("Campaign");

        /// <summary>
        /// The white I-beam cursor (.cur file).
        /// </summary>
        internal static byte[] WhiteBeam => (byte[])ResourceManager.GetObject("WhiteBeam");
    }
}
