/*
 * Creates a view model and makes it the DataContext. A presenter over it is then tied to the
 * window's life cycle and to the Loading control's presenter, and finally WindowUtil.SetFullScreen
 * is applied.
 */
using Com.Garnolix.Pos.Common;
using Com.Garnolix.Pos.Presenter;
using Com.Garnolix.Pos.ViewModel;

namespace Com.Garnolix.Pos.View
{
    /// <summary>
    /// 顾客屏窗口，显示在副屏上
    /// </summary>
    public partial class SubScreenWindow
    {
        public SubScreenWindow()
        {
            InitializeComponent();
            var viewModel = new SubScreenViewModel();
            DataContext = viewModel;
            var presenter = new SubScreenPresenter(viewModel);
            presenter.InvokeLifeCycle(this);
            presenter.LoadingInit(Loading.Presenter);
            WindowUtil.SetFullScreen(this, false);
        }
    }
}
