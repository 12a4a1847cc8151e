using System;
using GeoSoilProfile;
using ResultsModule;

namespace SoilsModule.ViewModel
{
    public interface ISoilsViewModel
    {
        SoilsModule.View.ISoilsView CurrentView
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Suppresses result recalculation while base edits run, so one user action triggers at most
    /// one calculation rather than one per intermediate change.
    /// </summary>
    public class SoilsViewModel : GeoSoilViewModel, ISoilsViewModel
    {
        public double FormationLevel {
            get { return ENMKLKPEHMGEDMICMGNPKGKDIDONMGMMNEBM; }
            set { ENMKLKPEHMGEDMICMGNPKGKDIDONMGMMNEBM = value; OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(0)); }
        }

        public bool IsFormationEnabled {
            get { return AACDPKJGCILFEHHIGBNPCCKLJBDFLHECMEAB; }
            set { AACDPKJGCILFEHHIGBNPCCKLJBDFLHECMEAB = value; OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(32)); }
        }

        protected override void SetCollections()
        {
            // Assigned before the base call so the collections it builds already see this
            // callback.
            JJHPJANJGNCDECIHMCIAEIGPGHJAHIFOFNNI = CalculateResults;
            base.SetCollections();
        }

        protected override void LoadRows(object test)
        {
            // Recalculation stays off while rows reload, then one explicit calculation runs after
            // the flag is restored.
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = false;
            base.LoadRows(null);
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = true;
            AIDGGBFHPFCBDGDHPPEOEGFKICGHNDEHOHBE.CalculateResults();
        }

        protected override void RowDown()
        {
            // Moving a row changes order only, so the recalculation flag is held off for the
            // duration of the move.
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = false;
            base.RowDown();
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = true;
        }

        protected override void RowUp()
        {
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = false;
            base.RowUp();
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = true;
        }

        protected override void DeleteRow()
        {
            // The flag is restored after the base delete, so any calculation happens only on later
            // soil edits.
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = false;
            base.DeleteRow();
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = true;
        }

        //waterchangecommand
        public System.Windows.Input.ICommand WaterChangeCommand
        {
            get
            {
                // Created lazily once and reused, so bindings always receive the same command
                // instance.
                if (DPIKOAONHDBNMCLNGAMIGGHAMOMNNDKJJGJE == null)
                    DPIKOAONHDBNMCLNGAMIGGHAMOMNNDKJJGJE = new GetCommand<Object>(
                                                                (Object) => {
                                                                    // Resets soil data after a water change; no
                                                                    // recalculation is started here.
                                                                    AIDGGBFHPFCBDGDHPPEOEGFKICGHNDEHOHBE.ResetSoilCollectionData();
                                                                }
                );
                return DPIKOAONHDBNMCLNGAMIGGHAMOMNNDKJJGJE;
            }
        }

        protected override void InitializeSoils()
        {
            // Initialization fills soils without recalculating; the flag is true afterwards.
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = false;
            base.InitializeSoils();
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = true;
        }

        protected override void ChangeSoils(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Without the results object there is nothing to recalculate, so the change is
            // ignored.
            if (AIDGGBFHPFCBDGDHPPEOEGFKICGHNDEHOHBE == null)
                return;
            // One property name turns recalculation off and another turns it back on, and this
            // persists for later notifications.
            if (e.PropertyName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(96))
                MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = false;
            else if (e.PropertyName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(112))
                MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = true;
            base.ChangeSoils(sender, e);
            // Runs only when layout is not updating, recalculation is allowed, and the property is
            // not the one excluded here.
            if (!isLayoutUpdating && MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ
                && e.PropertyName != OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(144))
            {
                AIDGGBFHPFCBDGDHPPEOEGFKICGHNDEHOHBE.CalculateResults();
            }
        }

        protected override void ChangeMethod()
        {
            // Changing the method suppresses recalculation during the base work.
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = false;
            base.ChangeMethod();
            MPODIIFFEJCDPMBBFNJNBPHDIKPJAPMFOIAJ = true;
        }

        #region ISoilsViewModel Members

        public SoilsModule.View.ISoilsView CurrentView
        {
            get { return AMMPGAGNHBLMIJKKNHHKGCFNNENPPECCBFBJ; }
            // Links the view back to this view model; a null value throws here.
            set { AMMPGAGNHBLMIJKKNHHKGCFNNENPPECCBFBJ = value; AMMPGAGNHBLMIJKKNHHKGCFNNENPPECCBFBJ.CurrentViewModel = this; }
        }

        #endregion

        //calculating results
        void CalculateResults()
        {
            AIDGGBFHPFCBDGDHPPEOEGFKICGHNDEHOHBE.CalculateResults();
        }
    }
}
