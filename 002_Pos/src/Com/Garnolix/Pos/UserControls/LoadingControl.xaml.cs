/*
 * Code-behind for a loading indicator: it wraps LoadingControlViewModel in a
 * LoadingControlPresenter and runs the SbDotAlpha storyboard only while the control is visible.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Media.Animation;
using Com.Garnolix.Pos.Presenter;
using Com.Garnolix.Pos.ViewModel;

namespace Com.Garnolix.Pos.UserControls
{
    /// <summary>
    /// LoadingControl.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingControl
    {
        private readonly Storyboard sbDot;
        public LoadingControl()
        {
            this.InitializeComponent();
            Presenter = new LoadingControlPresenter(LoadingControlViewModel);
            // This lookup must follow InitializeComponent, which loads the XAML resources; a
            // missing or non-Storyboard resource leaves sbDot null, which the ?. calls tolerate.
            sbDot = Resources["SbDotAlpha"] as Storyboard;
        }

        public LoadingControlPresenter Presenter { get;  }


        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var isVisible = (bool) e.NewValue;
            try
            {
                if (isVisible) sbDot?.Begin();
                else sbDot?.Stop();
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
