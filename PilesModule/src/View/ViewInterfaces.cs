/*
 * View-side contracts for four screens, each exposing its view model as a settable property so
 * callers can swap it without knowing the concrete view type.
 */
using PilesModule.ViewModel;

namespace PilesModule.View
{
    public interface IParametersView
    {
        IParametersViewModel CurrentViewModel { get; set; }
    }

    public interface IPositioningView
    {
        IPositioningViewModel CurrentViewModel { get; set; }
    }

    public interface ILocalizationView
    {
        ILocalizationViewModel CurrentViewModel { get; set; }
    }

    public interface ISolveModelView
    {
        ISolveModelViewModel CurrentViewModel { get; set; }
    }
}
