/*
 * Extends the base soil view model so that results are recalculated through resultsService when
 * soils change. Bulk base operations run with canUpdateResults cleared, so the change
 * notifications they raise do not trigger a recalculation for each row, and the flag is set again
 * afterwards. CurrentView links the view and view model to each other.
 */
using System;
using GeoSoilProfile;
using ResultsModule;

namespace SoilsModule.ViewModel
{
    /// <summary>
    /// Its CurrentView pairs with ISoilsView.CurrentViewModel, and the view model's setter fills in
    /// both directions.
    /// </summary>
    public interface ISoilsViewModel
    {
        SoilsModule.View.ISoilsView CurrentView
        {
            get;
            set;
        }
    }

    public class SoilsViewModel : GeoSoilViewModel, ISoilsViewModel
    {
        /// <summary>
        /// Each setter raises OnPropertyChanged after storing the value, even when the value has
        /// not changed.
        /// </summary>
        public double FormationLevel {
            get { return formationLevel; }
            set { formationLevel = value; OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(0)); }
        }

        public bool IsFormationEnabled {
            get { return isFormationEnabled; }
            set { isFormationEnabled = value; OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(32)); }
        }

        protected override void SetCollections()
        {
            // The action is assigned before the base call so it is already in place while the base
            // sets up the collections.
            collectionUpdateAction = CalculateResults;
            base.SetCollections();
        }

        protected override void LoadRows(object test)
        {
            // The argument is ignored and null is passed on; results are calculated once after
            // loading instead of once for each row.
            canUpdateResults = false;
            base.LoadRows(null);
            canUpdateResults = true;
            resultsService.CalculateResults();
        }

        protected override void RowDown()
        {
            // Unlike LoadRows, moving or deleting rows does not recalculate afterwards.
            canUpdateResults = false;
            base.RowDown();
            canUpdateResults = true;
        }

        protected override void RowUp()
        {
            canUpdateResults = false;
            base.RowUp();
            canUpdateResults = true;
        }

        protected override void DeleteRow()
        {
            canUpdateResults = false;
            base.DeleteRow();
            canUpdateResults = true;
        }

        //waterchangecommand
        public System.Windows.Input.ICommand WaterChangeCommand
        {
            get
            {
                // The command is created once and cached, and it ignores its parameter.
                if (waterChangeCommand == null)
                    waterChangeCommand = new GetCommand<Object>(
                                                                (Object) => {
                                                                    resultsService.ResetSoilCollectionData();
                                                                }
                );
                return waterChangeCommand;
            }
        }

        protected override void InitializeSoils()
        {
            canUpdateResults = false;
            base.InitializeSoils();
            canUpdateResults = true;
        }

        protected override void ChangeSoils(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // One notification name turns recalculation off and another turns it on again, so
            // changes that arrive between them skip recalculation. A third name never triggers it,
            // and nothing is recalculated while a layout update is running.
            if (resultsService == null)
                return;
            if (e.PropertyName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(96))
                canUpdateResults = false;
            else if (e.PropertyName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(112))
                canUpdateResults = true;
            base.ChangeSoils(sender, e);
            if (!isLayoutUpdating && canUpdateResults
                && e.PropertyName != OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(144))
            {
                resultsService.CalculateResults();
            }
        }

        protected override void ChangeMethod()
        {
            canUpdateResults = false;
            base.ChangeMethod();
            canUpdateResults = true;
        }

        #region ISoilsViewModel Members

        public SoilsModule.View.ISoilsView CurrentView
        {
            get { return currentView; }
            // If the value is null, this line throws a NullReferenceException.
            set { currentView = value; currentView.CurrentViewModel = this; }
        }

        #endregion

        //calculating results
        void CalculateResults()
        {
            // This is the method used as collectionUpdateAction.
            resultsService.CalculateResults();
        }
    }
}
