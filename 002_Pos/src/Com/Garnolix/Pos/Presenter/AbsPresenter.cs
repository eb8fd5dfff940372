/*
 * Base classes that tie a presenter to a WPF element's lifetime and dispatcher. InvokeLifeCycle
 * hooks the element's Loaded and Unloaded events to the OnLoad and OnUnload overrides. It also
 * records the element and its dispatcher, which CurrentWindow, Close and RunOnUiThread then use.
 * BasePresenter adds a typed view model, taken either directly or from the element's DataContext.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Com.Garnolix.Pos.Config;
using Com.Garnolix.Pos.Logger;
using Com.Garnolix.Pos.ViewModel;

namespace Com.Garnolix.Pos.Presenter
{
    public abstract class AbsPresenter
    {
        private Dispatcher _dispatcher;

        /// <summary>
        /// Before InvokeLifeCycle runs, work is marshalled to the application's dispatcher.
        /// </summary>
        protected Dispatcher Dispatcher => _dispatcher ?? Application.Current.Dispatcher;

        /// <summary>
        ///     附属的页面Framework
        /// </summary>
        protected FrameworkElement AttachedFrameworkElement { get; private set; }

        /// <summary>
        ///     当前视图所属的窗口
        /// </summary>
        protected Window CurrentWindow =>
            AttachedFrameworkElement == null ? null : Window.GetWindow(AttachedFrameworkElement);

        /// <summary>
        ///     生命周期调用
        /// </summary>
        /// <param name="framework"></param>
        public void InvokeLifeCycle(FrameworkElement framework)
        {
            // Handlers are added on every call and never removed, so attaching twice runs OnLoad
            // twice per Loaded event; call it before the element loads or the first OnLoad is
            // missed.
            framework.Loaded += (sender, args) => OnLoad();
            framework.Unloaded += (sender, args) =>
            {
                OnUnload();
            };
            AttachedFrameworkElement = framework;
            _dispatcher = framework.Dispatcher;
        }

        /// <summary>
        ///     当前视图显示时回调
        /// </summary>
        protected virtual void OnLoad()
        {
        }

        /// <summary>
        /// 当前视图卸载时回调
        /// </summary>
        protected virtual void OnUnload()
        {
        }

        /// <summary>
        ///     关闭窗口
        /// </summary>
        public void Close()
        {
            RunOnUiThread(() => { CurrentWindow?.Close(); });
        }

        protected void RunOnUiThread(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            // Invoke waits until the action has run on the UI thread, so callers block; called
            // from that thread, the action runs at once.
            Dispatcher?.Invoke(action, priority);
        }
    }

    public class BasePresenter<T> : AbsPresenter where T : BaseViewModel, new()
    {
        public T ViewModel { get; set; }

        public virtual FrameworkElement RootView { get; }

        protected BasePresenter(T viewModel)
        {
            ViewModel = viewModel;
        }

        protected BasePresenter(FrameworkElement frameworkElement)
        {
            // If the DataContext is not a T, ViewModel stays null; RootView is set only by this
            // constructor.
            if (frameworkElement.DataContext is T t)
            {
                ViewModel = t;
            }

            RootView = frameworkElement;
        }

        protected void NotifyPropertyChanged(params string[] propertyNames)
        {
            foreach (var p in propertyNames)
            {
                // Null names are skipped, and nothing is raised while ViewModel is null.
                if (p != null)
                {
                    ViewModel?.OnPropertyChanged(p);
                }
            }
        }
    }
}
