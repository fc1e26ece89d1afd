/*
 * Provides a white I-beam cursor, loaded once on first use from resource bytes in .cur format.
 */
using System;
using System.IO;
using System.Windows.Input;
using taldario.PDFCreator.Setup.GUI.Properties;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public static class CustomCursors
    {
        /// <summary>
        /// Lazy defers loading until the first read and caches the cursor. In its default
        /// thread-safe mode an exception from loading is also cached and rethrown on later reads.
        /// </summary>
        private static readonly Lazy<Cursor> _whiteIBeamCursor = new Lazy<Cursor>(() => LoadCursorFromResx(Resources.WhiteBeam));

        public static Cursor WhiteIBeamCursor => _whiteIBeamCursor.Value;

        /// <summary>
        /// Loads a cursor from the provided file bytes
        /// </summary>
        /// <param name="cursorFile">file bytes with format .cur</param>
        /// <returns>Cursor</returns>
        private static Cursor LoadCursorFromResx(byte[] cursorFile)
        {
            if (cursorFile == null)
                throw new ArgumentNullException("cursorFile can not be null, check if file exists in Resources.resx");

            using (var ms = new MemoryStream(cursorFile))
            {
                return new Cursor(ms);
            }
        }
    }
}
