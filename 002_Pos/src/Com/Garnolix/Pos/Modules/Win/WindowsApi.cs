/*
 * Wraps two user32 calls: a top-level window lookup by title and PostMessage.
 */
using System;
using System.Runtime.InteropServices;

namespace Com.Garnolix.Pos.Modules.Win
{
    public static class WindowsApi
    {
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(IntPtr className, string windowName);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool PostMessage(HandleRef hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 按窗口标题查找顶层窗口
        /// </summary>
        public static bool FindWindowByCaption(string caption, out IntPtr hWnd)
        {
            // Passing IntPtr.Zero as the class name makes FindWindow match on the title alone. A
            // zero handle means no window was found, so the method returns false.
            hWnd = FindWindow(IntPtr.Zero, caption);
            return hWnd != IntPtr.Zero;
        }
    }
}
