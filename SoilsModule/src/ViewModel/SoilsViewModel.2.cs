/*
 * Soil-profile view model that asks an injected results service to recalculate after soil edits
 * but holds calculation back during bulk row operations. Each wrapped base operation clears
 * setUpdateMethodResults, runs the base version, then sets the flag again. Change callbacks that
 * reach ChangeSoils in the meantime therefore skip calculation, and LoadRows calculates once at
 * the end. Unity injects the view, which is linked back to this instance, and a lazily built
 * command resets the service's soil data.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;
using GeoSoilProfile;
using ResultsModule;
using SoilsModule.View;
using System.Windows.Controls;
using Unity;

namespace SoilsModule.ViewModel
{
    public class SoilsViewModel : GeoSoilViewModel, ISoilsViewModel
    {
        private double formationlevel;
            public double FormationLevel
             {
                 get 
                 { 
                     return formationlevel; 
                 }
                 set 
                 {
                     formationlevel = value;
                     // The notification is raised on every set, even when the value is unchanged.
                     OnPropertyChanged("FormationLevel");
                 }
             }

            private bool isFormationEnabled;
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

        private IResultsService ourResultsService;

        /// <summary>
        /// ChangeSoils recalculates only while this is true.
        /// </summary>
        private bool setUpdateMethodResults;

        private GetCommand<object> watercommand;

        public SoilsViewModel(IResultsService resultsService)
        {
            ourResultsService = resultsService;
        }

        
        protected override void SetCollections()
        {

            collectionUpdateAction = UpdateResults;
            
            base.SetCollections();
        }
       

        /// <summary>
        /// The argument is ignored, and base loading always receives null. After loading, one
        /// calculation replaces the per-row ones the flag suppressed.
        /// </summary>
        protected override void LoadRows(object test)
        {
            setUpdateMethodResults = false;
            base.LoadRows(null);
            setUpdateMethodResults = true;
            ourResultsService.CalculateResults();
        }

        protected override void RowDown()
        {
            setUpdateMethodResults = false;
            base.RowDown();
            setUpdateMethodResults = true;
        }

        protected override void RowUp()
        {
            setUpdateMethodResults = false;
            base.RowUp();
            setUpdateMethodResults = true;
        }

        protected override void DeleteRow()
        {
            setUpdateMethodResults = false;
            base.DeleteRow();
            setUpdateMethodResults = true;
        }
         
        protected override void InitializeSoils()
        {
            setUpdateMethodResults = false;
            base.InitializeSoils();
            setUpdateMethodResults = true;
        }

        protected override void ChangeSoils(object sender, PropertyChangedEventArgs e)
        {
            // With no service, the base handling is skipped as well, not just the calculation.
            if (ourResultsService == null)
                return;

            // A Depth change leaves the flag false, so later changes also skip calculation until a
            // Height change or one of the wrapped operations sets it true again.
            if (e.PropertyName == "Depth")
                setUpdateMethodResults = false;
            else if (e.PropertyName == "Height")
                setUpdateMethodResults = true;

            base.ChangeSoils(sender, e);

            // Because this check comes after the base call, the base still handles changes during
            // layout updates.
            if (isLayoutUpdating)
                return;

            // Selection changes never trigger a calculation.
            if (setUpdateMethodResults == true && e.PropertyName != "IsSelected")
            {
                ourResultsService.CalculateResults();
            }
           
        }

        protected override void ChangeMethod()
        {
            setUpdateMethodResults = false;
            base.ChangeMethod();
            setUpdateMethodResults = true;
        }
        


        public ICommand WaterChangeCommand
        {
            get
            {
                // The command is created on first read and reused after that, and its parameter is
                // ignored.
                if (watercommand == null)
                    watercommand = new GetCommand<object>(new Action<object>(test => ourResultsService.ResetSoilCollectionData()));
                return watercommand;
            }
        }
       

        #region yes

        private ISoilsView currentview;

        /// <summary>
        /// Unity fills this by property injection after construction.
        /// </summary>
        [Dependency]
        public ISoilsView CurrentView
        {
            get
            {
                return currentview;
            }
            set
            {
                currentview = value;
                // Links the view back to this view model, so a null view throws here.
                currentview.CurrentViewModel = this;

            }
        }

        private Action collectionUpdateAction;

        private void UpdateResults()
        {
            ourResultsService.CalculateResults();
        }

        #endregion
    }

}
