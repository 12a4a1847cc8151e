/*
 * Adds formation settings, a water-change command and a view back-link to the soils view model,
 * and wraps base row, load, initialise and method operations. Each wrapper clears
 * IsSelectedSoilChanging while the base call runs and sets it back to true afterwards. ChangeSoils
 * only asks ResultsService to recalculate while that flag is true, so any ChangeSoils call made
 * during a wrapped operation skips recalculation unless its property is Alias.
 */
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;

using GeoSoilProfile;
using SoilsModule.View;
using ResultsModule;

namespace SoilsModule.ViewModel
{
    public partial class SoilsViewModel : GeoSoilViewModel, ISoilsViewModel
    {
        /// <summary>
        /// Held only here and published through FormationLevel, which raises a change notification
        /// on every set, even when the value is unchanged.
        /// </summary>
        private double formationLevel;
        private bool isFormationEnabled;

        public double FormationLevel
        {
            get
            {
                return formationLevel;
            }
            set
            {
                formationLevel = value;
                OnPropertyChanged("FormationLevel");
            }
        }

        public bool IsFormationEnabled
        {
            get
            {
                return isFormationEnabled;
            }
            set
            {
                isFormationEnabled = value;
                OnPropertyChanged("IsFormationEnabled");
            }
        }

        protected override void SetCollections()
        {
            // Assigned before the base call, so LoadSoils already points at the recalculation by
            // the time base setup runs.
            LoadSoils = () => ResultsService.CalculateResults();
            base.SetCollections();
        }

        protected override void LoadRows(object e)
        {
            // The flag is true again after the load, and results are then recalculated once.
            IsSelectedSoilChanging = false;
            base.LoadRows(null);
            IsSelectedSoilChanging = true;
            ResultsService.CalculateResults();
        }

        protected override void RowDown()
        {
            IsSelectedSoilChanging = false;
            base.RowDown();
            IsSelectedSoilChanging = true;
        }

        protected override void RowUp()
        {
            IsSelectedSoilChanging = false;
            base.RowUp();
            IsSelectedSoilChanging = true;
        }

        protected override void DeleteRow()
        {
            IsSelectedSoilChanging = false;
            base.DeleteRow();
            IsSelectedSoilChanging = true;
        }

        protected override void InitializeSoils()
        {
            IsSelectedSoilChanging = false;
            base.InitializeSoils();
            IsSelectedSoilChanging = true;
        }

        /// <summary>
        /// With no ResultsService the base handler is skipped too. A Thickness change leaves the
        /// flag false after this call, so later edits to other properties skip recalculation until
        /// an Alias change or a wrapped operation sets it true again.
        /// </summary>
        protected override void ChangeSoils(object sender, PropertyChangedEventArgs e)
        {
            if (ResultsService == null)
            {
                return;
            }
            if (e.PropertyName == "Thickness")
            {
                IsSelectedSoilChanging = false;
            }
            else if (e.PropertyName == "Alias")
            {
                IsSelectedSoilChanging = true;
            }

            base.ChangeSoils(sender, e);
            if (!isLayoutUpdating)
            {
                if (IsSelectedSoilChanging)
                {
                    // EpsilonCrit edits never recalculate, even when the flag is true.
                    if (e.PropertyName != "EpsilonCrit")
                    {
                        ResultsService.CalculateResults();
                    }
                }
            }
        }

        protected override void ChangeMethod()
        {
            IsSelectedSoilChanging = false;
            base.ChangeMethod();
            IsSelectedSoilChanging = true;
        }
        public ICommand WaterChangeCommand
        {
            get
            {
                // Built once and reused. The lambda reads ResultsService each time it runs, not
                // when the command is built.
                if(waterChangeCommand == null)
                {
                    waterChangeCommand = new GetCommand<object>(parameter => ResultsService.ResetSoilCollectionData());
                }
                return waterChangeCommand;
            }
        }



        public ISoilsView CurrentView
        {
            get
            {
                return currentView;
            }
            set 
            {
                // The value must be non-null, because the setter links it back to this view model.
                currentView = value;
                currentView.CurrentViewModel = this;
            }
        }
    }
}
