/*
 * Declares computing a file's MD5 hash as a text string.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IHashHelper
    {
        string GetMd5FileHash(string filePath);
    }
}
