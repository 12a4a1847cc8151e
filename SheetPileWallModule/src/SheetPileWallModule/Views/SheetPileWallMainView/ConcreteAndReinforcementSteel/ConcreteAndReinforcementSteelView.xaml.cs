namespace SheetPileWallModule.Views.SheetPileWallMainView.ConcreteAndReinforcementSteel {
    using SheetPileWallModule.ViewModels.SheetPileWallMainView.ConcreteAndReinforcementSteel;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ConcreteAndReinforcementSteelView.xaml
    /// </summary>
    public partial class ConcreteAndReinforcementSteelView : UserControl {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConcreteAndReinforcementSteelView"/> class.
        /// </summary>
        /// <param name="steelBehaviorParametersViewModel">The steel behavior parameters view model.</param>
        /// <param name="loadCalculationParametersViewModel">The load calculation parameters view model.</param>
        public ConcreteAndReinforcementSteelView(
            SteelBehaviorParametersViewModel steelBehaviorParametersViewModel,
            LoadCalculationParametersViewModel loadCalculationParametersViewModel) {
            // InitializeComponent must run first, because it creates the named child views that
            // the next lines assign contexts to.
            this.InitializeComponent();

            this.DataContext = this;
            // Each child view gets its own view model, overriding the context it would otherwise
            // inherit from this control. Assigning these after the line above keeps them from
            // being replaced.
            this.SteelBehaviorParametersView.DataContext = steelBehaviorParametersViewModel;
            this.LoadCalculationParametersView.DataContext = loadCalculationParametersViewModel;
        }
    }
}
