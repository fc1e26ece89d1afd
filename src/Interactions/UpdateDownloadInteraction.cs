/*
 * Asks for a newer setup to be downloaded: UpdateManager passes the version, address and MD5 hash,
 * then reads back Success and TempSetupPath.
 */
using System;
using taldario.Obsidian.Interaction;

namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public class UpdateDownloadInteraction : IInteraction
    {
        public UpdateDownloadInteraction(Version onlineVersion, string url, string md5Hash)
        {
            OnlineVersion = onlineVersion;
            Url = url;
            Md5Hash = md5Hash;
        }

        public Version OnlineVersion { get; }
        public string Url { get; }
        public string Md5Hash { get; }
        public bool Success { get; set; }
        /// <summary>
        /// Empty until it is set; UpdateManager reads it only after Success is true.
        /// </summary>
        public string TempSetupPath { get; set; } = "";
    }
}
