/*
 * Starts the customer display program, then opens and shows the sub-screen window once the base
 * WPF startup has run.
 */
using System.Windows;
using Com.Garnolix.Pos.View;

namespace Com.Garnolix.Pos
{
    /// <summary>
    /// 顾客屏程序：启动后打开副屏窗口
    /// </summary>
    public partial class App
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new SubScreenWindow().Show();
        }
    }
}
