using System;
using System.IO;

namespace taldario.PDFCreator.Setup.Helper
{
    public class AssemblyHelper : IAssemblyHelper
    {
        /// <summary>
        /// Uses the code base, as Location names the shadow copy where the assembly was shadow-copied.
        /// </summary>
        public string GetAssemblyDirectory()
        {
            return Path.GetDirectoryName(new Uri(typeof(AssemblyHelper).Assembly.EscapedCodeBase).LocalPath);
        }
    }
}
