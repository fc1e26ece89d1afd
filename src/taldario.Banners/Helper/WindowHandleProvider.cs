using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace taldario.Banners.Helper
{
    public class WindowHandleProvider : IWindowHandleProvider
    {
        private const int SwShow = 5;

        public Window Window { get; set; }

        /// <summary>
        /// Called from a worker thread; the window may have been hidden by another process, so it
        /// is shown again through its native handle.
        /// </summary>
        public void UnHideMainWindow()
        {
            Window.Dispatcher.Invoke(() =>
            {
                ShowWindow(new WindowInteropHelper(Window).Handle, SwShow);
                Window.Activate();
            });
        }

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}
