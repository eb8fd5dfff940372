/*
 * Holds the loading overlay's hint text and visibility for binding. Each setter stores the value
 * and raises PropertyChanged, even when the value is unchanged.
 */
namespace Com.Garnolix.Pos.ViewModel
{
    public class LoadingControlViewModel : BaseViewModel
    {
        private string _content;

        /// <summary>
        /// 提示文字
        /// </summary>
        public string Content
        {
            get => _content;
            set
            {
                _content = value;
                OnPropertyChanged(nameof(Content));
            }
        }

        private bool _isVisible;

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }
    }
}
