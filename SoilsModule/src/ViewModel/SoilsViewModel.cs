/*
 * Extends the base soil view model so that results are recalculated only at chosen points rather
 * than on every soil change. Row loading, moving, deleting, soil initialisation and method changes
 * clear a shared flag around their base calls, so soil property changes raised during them do not
 * recalculate. The flag is then set again. Loading rows also recalculates once at the end.
 */
using System.Windows.Input;
using GeoSoilProfile;
using SoilsModule.View;
using ResultsModule;

namespace SoilsModule.ViewModel
{
    public class SoilsViewModel : GeoSoilViewModel, ISoilsViewModel
    {
        private double formationLevel;
        private bool isFormationEnabled;
        /// <summary>
        /// Checked in ChangeSoils. The override methods clear it before their base calls and set it
        /// after, while TotalWidth and StartElevation changes also flip it.
        /// </summary>
        private bool canUpdateResults;
        private ISoilsView currentView;
        private ICommand waterChangeCommand;

        #region New Properties

        public double FormationLevel
        {
            get { return formationLevel; }
            set
            {
                formationLevel = value;
                OnPropertyChanged("FormationLevel");
            }
        }

        public bool IsFormationEnabled
        {
            get { return isFormationEnabled; }
            set
            {
                isFormationEnabled = value;
                OnPropertyChanged("IsFormationEnabled");

            }
        }

        public ISoilsView CurrentView
        {
            get { return currentView; }
            set
            {
                currentView = value;
                // The value must not be null, because the setter hands this view model to it.
                currentView.CurrentViewModel = this;
            }
        }


        #endregion

        #region Override Methods

        protected override void SetCollections()
        {
            // Set before base.SetCollections runs, so the delegate is already in place during the
            // base setup.
            SetResultsCollections = (() => { ResultsModel.CalculateResults(); });
            base.SetCollections();
        }

        protected override void LoadRows(object test)
        {
            this.canUpdateResults = false;

            // The incoming argument is ignored and null is passed on instead.
            base.LoadRows(null);

            this.canUpdateResults = true;

            this.ResultsModel.CalculateResults();
        }


        protected override void RowDown()
        {
            this.canUpdateResults = false;

            base.RowDown();

            this.canUpdateResults = true;
        }

        protected override void RowUp()
        {
            this.canUpdateResults = false;
            base.RowUp();

            this.canUpdateResults = true;
        }

        protected override void DeleteRow()
        {
            this.canUpdateResults = false;
            base.DeleteRow();

            this.canUpdateResults = true;
        }

        protected override void InitializeSoils()
        {
            this.canUpdateResults = false;

            base.InitializeSoils();

            this.canUpdateResults = true;
        }

        protected override void ChangeSoils(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.ResultsModel == null)
            {
                return;
            }

            // A TotalWidth change leaves the flag false, so later soil changes do not recalculate
            // until a StartElevation change or a wrapped override sets it again.
            if (e.PropertyName == "TotalWidth")
            {
                this.canUpdateResults = false;
            }
            else if (e.PropertyName == "StartElevation")
            {
                this.canUpdateResults = true;
            }

            base.ChangeSoils(sender, e);

            // SpecificGravity changes never trigger recalculation here, even when the flag is set.
            if (!isLayoutUpdating && this.canUpdateResults && e.PropertyName != "SpecificGravity")
            {
                this.ResultsModel.CalculateResults();

            }

        }

        protected override void ChangeMethod()
        {
            this.canUpdateResults = false;
            base.ChangeMethod();
            this.canUpdateResults = true;
        }

        #endregion

        #region Water Command

        public ICommand WaterChangeCommand
        {
            get
            {
                if (waterChangeCommand == null)
                {
                    // Created once on first access and cached. The command parameter is ignored,
                    // and ResultsModel must implement IResultsService or the cast throws.
                    waterChangeCommand = new GetCommand<object>(
                        (e) => ((ResultsModule.IResultsService)this.ResultsModel).ResetSoilCollectionData());
                }
                return waterChangeCommand;
            }
        }



        #endregion
    }
}
