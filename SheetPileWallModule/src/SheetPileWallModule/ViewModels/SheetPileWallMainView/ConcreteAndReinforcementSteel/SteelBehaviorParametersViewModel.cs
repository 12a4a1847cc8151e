namespace SheetPileWallModule.ViewModels.SheetPileWallMainView.ConcreteAndReinforcementSteel {
    using Microsoft.Practices.Composite.Events;

    /// <summary>
    /// Steel behaviour parameters view model; it holds no parameters yet.
    /// </summary>
    public class SteelBehaviorParametersViewModel {
        public SteelBehaviorParametersViewModel(IEventAggregator eventAggregator) {
        }
    }

    /// <summary>
    /// Load calculation parameters view model; it holds no parameters yet.
    /// </summary>
    public class LoadCalculationParametersViewModel {
        public LoadCalculationParametersViewModel(IEventAggregator eventAggregator) {
        }
    }
}
