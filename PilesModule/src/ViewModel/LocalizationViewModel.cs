/*
 * Binding view model for the localization view, exposing the integer values M and N, the nullable
 * values R11, R12, R21 and R22, and the pile Id. Every property reads and writes straight through
 * the shared object returned by PileDataModel.GetPileModel(), so the view model keeps no copy of
 * that data beyond its combo-box lists. Changing M or N first clears or seeds the R values tied to
 * it, then writes the model and raises the matching Enabled flags. Those flags allow editing only
 * when exactly one pile is selected. Setting Id calls ChangePile and re-raises the data properties
 * so the view shows the newly chosen pile.
 */
namespace PilesModule.ViewModel
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Data;
    using GeoCommonUtils;
    using GeoCommonUtils.ControlUpdate;
    using GeoCommonUtils.Enum;
    using global::PilesModule.View;
    using ResultsModule;

    /// <summary>
    /// cointains binding elements to Localization.xaml
    /// </summary>
    public class LocalizationViewModel : INotifyPropertyChanged, ILocalizationViewModel, IControlUpdate
    {
        /// <summary>
        /// Links view and view model in both directions and passes this instance to
        /// ControlUpdate.Add as an IControlUpdate.
        /// </summary>
        public LocalizationViewModel(ILocalizationView view)
        {
            this.CurrentView = view;
            this.currentView.CurrentViewModel = this;
            GeoCommonUtils.ControlUpdate.ControlUpdate.Add(this);
        }

        /// <summary>
        /// Built once on first read and then cached. If the model's M is above 1 at that moment,
        /// the list holds only that value; otherwise the default list 1 to 9 is used. For example,
        /// M = 3 on first read gives a combo list of just [3], and later changes to M do not
        /// rebuild it.
        /// </summary>
        public ListCollectionView MValues
        {
            get
            {
                if (this._MValues == null)
                {
                    if (PileDataModel.GetPileModel().M > 1)
                    {
                        this._MValueList = new List<int>() { PileDataModel.GetPileModel().M };
                    }

                    this._MValues = new ListCollectionView(this._MValueList);
                }

                return this._MValues;
            }
        }

        /// <summary>
        /// Same lazy, one-time rule as MValues, applied to N and _NValueList.
        /// </summary>
        public ListCollectionView NValues
        {
            get
            {
                if (this._NValues == null)
                {
                    if (PileDataModel.GetPileModel().N > 1)
                    {
                        this._NValueList = new List<int>() { PileDataModel.GetPileModel().N };
                    }

                    this._NValues = new ListCollectionView(this._NValueList);
                }

                return this._NValues;
            }
        }

        public int M
        {
            get
            {
                return PileDataModel.GetPileModel().M;
            }

            // An unchanged value returns early, so no reset and no notification happen. The R21
            // and R22 adjustments below run before the model's M is overwritten, because they
            // compare against the old M.
            set
            {
                if (value == PileDataModel.GetPileModel().M)
                {
                    return;
                }

                // Going to 1 clears both R21 and R22. Going to 2 clears R21 and sets R22 to 1 only
                // when coming from 1; otherwise it keeps the existing R22.
                if (value == 1)
                {
                    this.R21 = null;
                    this.R22 = null;
                }
                else if (value == 2)
                {
                    this.R21 = null;
                    if (PileDataModel.GetPileModel().M == 1)
                    {
                        this.R22 = 1;
                    }
                }
                else
                {
                    // Any other value, 0 and negatives included, lands here. Since the M < 3 test
                    // below also covers an old M of 2, the net effect is R21 = R22 = 1 whenever
                    // the old M was below 3. For example, going from 1 to 4 sets both to 1, while
                    // going from 3 to 5 leaves them as they are.
                    if (PileDataModel.GetPileModel().M == 2)
                    {
                        this.R21 = 1;
                    }

                    if (PileDataModel.GetPileModel().M < 3)
                    {
                        this.R21 = 1;
                        this.R22 = 1;
                    }
                }

                // The model is written only after the R adjustments. EnabledR21 and EnabledR22 are
                // raised because both depend on M, and UpdateN is then called on the model.
                PileDataModel.GetPileModel().M = value;
                this.OnPropertyChanged("M");
                this.OnPropertyChanged("EnabledR21");
                this.OnPropertyChanged("EnabledR22");
                PileDataModel.GetPileModel().UpdateN();
            }
        }

        public int N
        {
            get
            {
                return PileDataModel.GetPileModel().N;
            }

            // Mirrors the M setter, with N in place of M and R11 and R12 in place of R21 and R22.
            // R12 is set to 1 when N rises from 1 to 2, and both are set to 1 when N goes from
            // below 3 to 3 or more.
            set
            {
                if (value == PileDataModel.GetPileModel().N)
                {
                    return;
                }

                if (value == 1)
                {
                    this.R11 = null;
                    this.R12 = null;
                }
                else if (value == 2)
                {
                    this.R11 = null;
                    if (PileDataModel.GetPileModel().N == 1)
                    {
                        this.R12 = 1;
                    }
                }
                else
                {
                    if (PileDataModel.GetPileModel().N == 2)
                    {
                        this.R11 = 1;
                    }

                    if (PileDataModel.GetPileModel().N < 3)
                    {
                        this.R11 = 1;
                        this.R12 = 1;
                    }
                }

                PileDataModel.GetPileModel().N = value;
                this.OnPropertyChanged("N");
                this.OnPropertyChanged("EnabledR11");
                this.OnPropertyChanged("EnabledR12");
                PileDataModel.GetPileModel().UpdateN();
            }
        }

        public double? R11
        {
            get
            {
                return PileDataModel.GetPileModel().R11;
            }

            set
            {
                // Nullable comparison treats two nulls as equal, so clearing an already cleared
                // value returns without a notification. R12, R21 and R22 follow the same pattern.
                if (value == PileDataModel.GetPileModel().R11)
                {
                    return;
                }

                PileDataModel.GetPileModel().R11 = value;
                this.OnPropertyChanged("R11");
            }
        }

        public double? R12
        {
            get
            {
                return PileDataModel.GetPileModel().R12;
            }

            set
            {
                if (value == PileDataModel.GetPileModel().R12)
                {
                    return;
                }

                PileDataModel.GetPileModel().R12 = value;
                this.OnPropertyChanged("R12");
            }
        }

        public double? R21
        {
            get
            {
                return PileDataModel.GetPileModel().R21;
            }

            set
            {
                if (value == PileDataModel.GetPileModel().R21)
                {
                    return;
                }

                PileDataModel.GetPileModel().R21 = value;
                this.OnPropertyChanged("R21");
            }
        }

        public double? R22
        {
            get
            {
                return PileDataModel.GetPileModel().R22;
            }

            set
            {
                if (value == PileDataModel.GetPileModel().R22)
                {
                    return;
                }

                PileDataModel.GetPileModel().R22 = value;
                this.OnPropertyChanged("R22");
            }
        }

        public int Id
        {
            get
            {
                return PileDataModel.GetPileModel().Id;
            }

            set
            {
                if (value == PileDataModel.GetPileModel().Id)
                {
                    return;
                }

                // ChangePile changes which pile the model reports, so every data property that
                // reads from the model is re-raised; the Enabled flags and selection flags are not
                // raised here.
                PileDataModel.GetPileModel().ChangePile(value);
                this.OnPropertyChanged("Id");
                this.OnPropertyChanged("M");
                this.OnPropertyChanged("N");
                this.OnPropertyChanged("R11");
                this.OnPropertyChanged("R12");
                this.OnPropertyChanged("R21");
                this.OnPropertyChanged("R22");
            }
        }

        /// <summary>
        /// A selection count of 0 or of 2 or more makes this false, so IfMoreThanOnePileSelected is
        /// also true when nothing is selected.
        /// </summary>
        public bool IfOnlyOnePileSelected
        {
            get
            {
                return PileDataModel.GetPileModel().NumberOfPilesSelected == 1;
            }
        }

        public bool IfMoreThanOnePileSelected
        {
            get
            {
                return !this.IfOnlyOnePileSelected;
            }
        }

        /// <summary>
        /// Editable only with exactly one pile selected and N of at least 3. EnabledR12 needs N of
        /// at least 2, and EnabledR21 and EnabledR22 apply the same limits to M. These limits match
        /// the points where the N and M setters seed the values with 1.
        /// </summary>
        public bool EnabledR11
        {
            get
            {
                if (this.IfMoreThanOnePileSelected)
                {
                    return false;
                }
                else
                {
                    if (this.N <= 2)
                    {
                        return false;
                    }

                    return true;
                }
            }
        }

        public bool EnabledR12
        {
            get
            {
                if (this.IfMoreThanOnePileSelected)
                {
                    return false;
                }
                else
                {
                    if (this.N <= 1)
                    {
                        return false;
                    }

                    return true;
                }
            }
        }

        /// <summary>
        /// Same rule as EnabledR11, with M in place of N.
        /// </summary>
        public bool EnabledR21
        {
            get
            {
                if (this.IfMoreThanOnePileSelected)
                {
                    return false;
                }
                else
                {
                    if (this.M <= 2)
                    {
                        return false;
                    }

                    return true;
                }
            }
        }

        public bool EnabledR22
        {
            get
            {
                if (this.IfMoreThanOnePileSelected)
                {
                    return false;
                }
                else
                {
                    if (this.M <= 1)
                    {
                        return false;
                    }

                    return true;
                }
            }
        }

        /// <summary>
        /// Collapsed when the application context is macro, visible for any other context.
        /// </summary>
        public Visibility PileNumberVisibility
        {
            get
            {
                if (ProjectProperties.GetThis.ContextApplication == ContextApplicationEnum.macro)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public List<int> AllPileNmbers
        {
            get { return PileDataModel.GetPileModel().AllPileNmbers; }
        }

        /// <summary>
        /// Property changed event for binding.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property changed method for binding; connected to events.
        /// </summary>
        /// <param name="propertyName">Name of modyfied instance.</param>
        public void OnPropertyChanged(string propertyName)
        {
            // Does nothing when the name is null or when no handler is attached.
            if (propertyName != null && this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        ILocalizationView currentView;
        public ILocalizationView CurrentView { get { return this.currentView; } set { this.currentView = value; } }
        
        /// <summary>
        /// Update all fields of control.
        /// </summary>
        public void ControlUpdate()
        {
            this.OnPropertyChanged("EnabledR11");
            this.OnPropertyChanged("EnabledR12");
            this.OnPropertyChanged("EnabledR21");
            this.OnPropertyChanged("EnabledR22");
            this.OnPropertyChanged("Id");
            this.OnPropertyChanged("M");
            this.OnPropertyChanged("N");
            this.OnPropertyChanged("R11");
            this.OnPropertyChanged("R12");
            this.OnPropertyChanged("R21");
            this.OnPropertyChanged("R22");
        }

        public void MNControlUpdate()
        {
            if (PileDataModel.GetPileModel().M == 1 && PileDataModel.GetPileModel().N == 1)
            {
                this.M = 1;
                this.N = 1;
            }
        }

        /// <summary>
        /// List of values to ComboBox.
        /// </summary>
       private List<int> _MValueList = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9 };

       /// <summary>
       /// List of values to ComboBox.
       /// </summary>
       private ListCollectionView _MValues = null;

       /// <summary>
       /// List of values to ComboBox.
       /// </summary>
       private List<int> _NValueList = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9 };

       /// <summary>
       /// List of values to ComboBox.
       /// </summary>
       private ListCollectionView _NValues = null;
    }
}
