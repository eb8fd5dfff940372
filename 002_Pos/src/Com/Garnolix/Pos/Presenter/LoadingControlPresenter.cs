/*
 * Exposes the loading overlay's text and visibility. Both properties pass straight through to
 * LoadingControlViewModel, so setting them raises its change notifications.
 */
using Com.Garnolix.Pos.ViewModel;

namespace Com.Garnolix.Pos.Presenter
{
    public class LoadingControlPresenter : BasePresenter<LoadingControlViewModel>
    {
        public LoadingControlPresenter(LoadingControlViewModel viewModel) : base(viewModel)
        {
        }

        public string Content
        {
            get => ViewModel.Content;
            set => ViewModel.Content = value;
        }

        public bool IsVisible
        {
            get => ViewModel.IsVisible;
            set => ViewModel.IsVisible = value;
        }
    }
}
