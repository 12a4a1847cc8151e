namespace SheetPileWallModule.ViewModels.SheetPileWallMainView.ConcreteAndReinforcementSteel {
    using Microsoft.Practices.Composite.Events;

    /// <summary>
    /// Concrete and reinforcement steel view model.
    /// </summary>
    internal class ConcreteAndReinforcementSteelViewModel {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConcreteAndReinforcementSteelViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">Aggregates events.</param>
        public ConcreteAndReinforcementSteelViewModel(IEventAggregator eventAggregator) {
            // Stored before the child view models are built so both receive the same aggregator
            // instance.
            this.EventAggregator = eventAggregator;

            // Both child view models are created here rather than injected, so each instance of
            // this class owns its own pair. They can communicate only through the shared event
            // aggregator.
            this.SteelBehaviorParametersViewModel = new SteelBehaviorParametersViewModel(this.EventAggregator);
            this.LoadCalculationParametersViewModel = new LoadCalculationParametersViewModel(this.EventAggregator);
        }

        /// <summary>
        /// Gets the event aggregator.
        /// </summary>
        /// <value>The event aggregator.</value>
        private IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Gets the load calculation parameters view model.
        /// </summary>
        /// <value>The load calculation parameters view model.</value>
        public LoadCalculationParametersViewModel LoadCalculationParametersViewModel { get; private set; }

        /// <summary>
        /// Gets the steel behavior parameters view model.
        /// </summary>
        /// <value>The steel behavior parameters view model.</value>
        public SteelBehaviorParametersViewModel SteelBehaviorParametersViewModel { get; private set; }
    }
}
