/*
 * Base for view models that carries the PropertyChanged event.
 */
using System.ComponentModel;
using Com.Garnolix.Pos.Properties;

namespace Com.Garnolix.Pos.ViewModel
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises one PropertyChanged per name given, in order. With no subscribers nothing
        /// happens.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        public void OnPropertyChanged(params string[] propertyNames)
        {
            foreach (var name in propertyNames)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
