/*
 * Backs the parameters view's bindings. Three values live in this object's own fields, while the
 * pile length is read from and written to the model that PileDataModel.GetPileModel returns, so
 * other code using that model sees the same length. Every setter returns early when the new value
 * equals the current one; otherwise it stores the value and raises PropertyChanged with the
 * property's name, so bindings refresh only on real changes.
 */
namespace PilesModule.ViewModel
{
    using System.ComponentModel;
    using global::PilesModule.View;
    using ResultsModule;

    /// <summary>
    /// Binding elements of ParametersView.xaml: the section sizes D and B, the cap level and the
    /// pile length, which is the shared pile model's.
    /// </summary>
    public class ParametersViewModel : INotifyPropertyChanged, IParametersViewModel
    {
        private double firstValue;
        private double secondValue;
        private double levelOfCap;

        public ParametersViewModel(IParametersView view, IResultsService resultsService, IUnitService unitService)
        {
            this.CurrentView = view;
        }

        public double FirstValue
        {
            get { return this.firstValue; }
            set
            {
                // The comparison is exact, so a value that differs only in its last bit still
                // counts as a change and notifies.
                if (value == this.firstValue)
                {
                    return;
                }

                this.firstValue = value;
                this.OnPropertyChanged("FirstValue");
            }
        }

        public double SecondValue
        {
            get { return this.secondValue; }
            set
            {
                if (value == this.secondValue)
                {
                    return;
                }

                this.secondValue = value;
                this.OnPropertyChanged("SecondValue");
            }
        }

        public double PileLength
        {
            get { return PileDataModel.GetPileModel().Length; }
            set
            {
                // Compares with the pile model's current length rather than a cached copy.
                if (value == PileDataModel.GetPileModel().Length)
                {
                    return;
                }

                PileDataModel.GetPileModel().Length = value;
                this.OnPropertyChanged("PileLength");
            }
        }

        public double LevelOfCap
        {
            get { return this.levelOfCap; }
            set
            {
                if (value == this.levelOfCap)
                {
                    return;
                }

                this.levelOfCap = value;
                this.OnPropertyChanged("LevelOfCap");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            // A null name or no subscribers makes this do nothing.
            if (propertyName != null && this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public IParametersView CurrentView { get; set; }
    }
}
