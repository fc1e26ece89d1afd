/*
 * Carries progress as a current position out of a total, both fixed at construction.
 */
using System;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int current, int total)
        {
            Current = current;
            Total = total;
        }

        public int Current { get; }
        public int Total { get; }
    }
}
