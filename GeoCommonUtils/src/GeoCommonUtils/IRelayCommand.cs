using System.Windows.Input;

namespace GeoCommonUtils
{
    /// <summary>
    /// A command whose availability can be re-evaluated on demand.
    /// </summary>
    public interface IRelayCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }
}
