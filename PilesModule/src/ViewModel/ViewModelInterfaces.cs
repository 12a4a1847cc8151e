/*
 * Mirror contracts in which each view model holds its view, forming the two-way link with the view
 * interfaces.
 */
using PilesModule.View;

namespace PilesModule.ViewModel
{
    public interface IParametersViewModel
    {
        IParametersView CurrentView { get; set; }
    }

    public interface IPositioningViewModel
    {
        IPositioningView CurrentView { get; set; }
    }

    public interface ILocalizationViewModel
    {
        ILocalizationView CurrentView { get; set; }

        /// <summary>
        /// Only the localization view model lets callers raise a property-change notification.
        /// </summary>
        void OnPropertyChanged(string propertyName);
    }

    public interface ISolveModelViewModel
    {
        ISolveModelView CurrentView { get; set; }
    }
}
