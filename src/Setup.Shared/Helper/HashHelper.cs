/*
 * Streams a file through MD5 and returns the 16-byte hash as 32 lowercase hex digits, with
 * BitConverter's dashes removed.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class HashHelper : IHashHelper
    {
        public string GetMd5FileHash(string filePath)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(filePath))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
