using System.ComponentModel;
using BIM.PlatformAccessLayer;

namespace Platform.ViewModel
{
    /// <summary>
    /// Base of the platform view models: change notification and the proxy the view model works with.
    /// </summary>
    internal abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        internal abstract PlatformProxy GetProxy();
    }
}
