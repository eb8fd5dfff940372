/*
 * Makes WPF windows borderless and sized to a monitor when the FullScreen setting is on. The
 * setting is read once in the static constructor, so a change applies only in a new process. With
 * the setting off, SetFullScreen leaves the window untouched. On the primary screen, a window that
 * takes focus is maximized, and one that does not is placed over the working area. On the
 * secondary screen, the window is placed once it has loaded, and its bounds are written to
 * AppStorage.
 */
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Com.Garnolix.Pos.Config;
using Com.Garnolix.Pos.Storage;
using Screen = System.Windows.Forms.Screen;

namespace Com.Garnolix.Pos.Common
{
    public class WindowUtil
    {
        #region Config 

        private static readonly bool FullScreen;

        #endregion

        static WindowUtil()
        {
            // Any nonzero value from the configuration turns full screen on.
            FullScreen = IniConfiguration.GetSubApplicationConfig(
                "FullScreen", 1, 0) != 0;
        }

        public static void SetFullScreen(Window window, bool isPrimaryScreen = true, bool activated = true)
        {
            if (!FullScreen)
            {
                return;
            }
            
            if (isPrimaryScreen)
            {
                SetFullScreenInPrimaryScreen(window, activated);
                return;
            }

            SetFullScreenInSecondaryScreen(window);
        }

        private static void SetFullScreenInPrimaryScreen(Window window, bool activated)
        {
            window.WindowStyle = WindowStyle.None;
            window.ResizeMode = ResizeMode.NoResize;
            window.BorderThickness = new Thickness(0);
            window.Effect = null;
            window.Topmost = false;
            window.ShowActivated = activated;
            
            // A window shown without activation is sized by hand to the primary working area and
            // left in Normal state instead of being maximized.
            if (activated)
            {
                window.WindowState = WindowState.Maximized;
                return;
            }
            
            var screen = Screen.AllScreens.FirstOrDefault(s => s.Primary);
            // If no primary screen is reported, the style changes above still apply, but position
            // and size stay as they were.
            if (screen == null) return;
            
            var workingArea = screen.WorkingArea;
            window.Left = workingArea.Left;
            window.Top = workingArea.Top;
            window.Width = workingArea.Width;
            window.Height = workingArea.Height;
            window.WindowState = WindowState.Normal;
        }

        private static void SetFullScreenInSecondaryScreen(Window window)
        {
            window.WindowStyle = WindowStyle.None;
            window.ResizeMode = ResizeMode.NoResize;
            window.ShowActivated = false;
            window.ShowInTaskbar = false;
            window.BorderThickness = new Thickness(0);
            window.Effect = null;
            // A manual startup location stops WPF from replacing the Left and Top values set in
            // the Loaded handler.
            window.WindowStartupLocation = WindowStartupLocation.Manual;

            var secondaryScreen = Screen.AllScreens.FirstOrDefault(s => !s.Primary);
            // Without a second monitor, the window keeps the style changes above and its default
            // position.
            if (secondaryScreen == null) return;

            // Bounds are applied only once the window has loaded. Each call adds another handler.
            window.Loaded += (sender, args) =>
            {
                var workingArea = secondaryScreen.WorkingArea;
                window.Left = workingArea.Left;
                window.Top = workingArea.Top;
                window.Width = workingArea.Width;
                window.Height = workingArea.Height;
                window.WindowState = WindowState.Maximized;
                // Other code reading AppStorage gets these secondary-screen bounds.
                AppStorage.Instance.Left = workingArea.Left;
                AppStorage.Instance.Top = workingArea.Top;
                AppStorage.Instance.Width = workingArea.Width;
                AppStorage.Instance.Height = (int)window.Height;
            };
        }
    }
}
