/*
 * Backs a dialog for editing the partial safety factors of a sheet pile wall calculation. The
 * constructor takes the shared model and engine from the application properties and keeps a cloned
 * snapshot of the model's calculation criteria. The editable A1, M1 and R2 properties write
 * straight into the live criteria, while the other columns read fixed reference values from
 * SafetyFactorsCollections. The package index switches between the default package and a
 * user-defined one. Choosing the default package has the engine set calculation parameters and
 * refreshes the editable bindings. Close puts the snapshot back into the model, OK keeps the edits
 * and takes a new snapshot, and both raise RequestClose.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SheetPileWallClassModel;
using SheetPileWallClassModel.Critria;
using SheetPileWallClassModel.HardCodedData;
using SheetPileWallAlgorithm;
using GeoCommonUtils.ControlUpdate;
using GeoSoilDatabase;

namespace PartialSafetyFactorsModule.ViewModel
{
    public class PartialSafetyFactorsViewModel : INotifyPropertyChanged
    {
        #region Private members
        /// <summary>
        /// Shared model from the application properties; every setter below edits its
        /// CalculationCriteria directly, not a copy.
        /// </summary>
        private SheetPileWallModel _model;
        /// <summary>
        /// Snapshot of the criteria taken when the dialog opens and again after each OK; Close
        /// writes it back to discard edits made since then.
        /// </summary>
        private CalculationCriteria _critria;
        /// <summary>
        /// Engine from the application properties; here only SetCalculationParameters is called on
        /// it, and only when the default package is chosen.
        /// </summary>
        private Engine _completePartialModel;

        private GetCommand<Object> _closeWindowCommand;
        private GetCommand<Object> _OKWindowCommand;

        /// <summary>
        /// Two package labels: index 0 stands for the default package and any other index for
        /// user-defined, which PartialFactorPackageIndex and IsPartialFactorPackageDefault keep in
        /// step.
        /// </summary>
        private List<string> _partialFactorPackage;
        private bool _isPartialFactorPackageDefault;
        private int _partialFactorPackageIndex;

        #endregion Private members

        #region CTOR

        public PartialSafetyFactorsViewModel() {
            // Precondition: the application properties must already hold the model under this key,
            // otherwise the Clone call on the next line fails on null.
            _model = Application.Current.Properties["SheetPileWallModel"] as SheetPileWallModel;
            // A clone rather than the reference, so the snapshot is unaffected by the direct edits
            // the setters make to the live criteria.
            _critria = (CalculationCriteria)_model.CalculationCriteria.Clone();
            _completePartialModel = Application.Current.Properties["ENGINE"] as Engine;

            _partialFactorPackage = new List<string>();
            _partialFactorPackage.Add("420");
            _partialFactorPackage.Add("440");

            // The opening index follows the stored flag: criteria not marked user-defined open on
            // package 0 and the engine reapplies its parameters, otherwise package 1 is shown and
            // the stored factors are not touched.
            _isPartialFactorPackageDefault = !_model.CalculationCriteria.IsUserDefined;
            if (_isPartialFactorPackageDefault)
            {
                _partialFactorPackageIndex = 0;
                _completePartialModel.SetCalculationParameters();
            }
            else
                _partialFactorPackageIndex = 1;
        }

        #endregion CTOR

        #region Public members
        public ICommand CloseWindowCommand
        {
            get
            {
                if (_closeWindowCommand == null)
                    _closeWindowCommand = new GetCommand<Object>(delegate(Object p)
                    {
                        // Cancel path: the snapshot object replaces the live criteria, dropping
                        // every value the setters wrote since opening or since the last OK; from
                        // here the model and _critria share that one object.
                        _model.CalculationCriteria = _critria;
                        RequestClose(this, new EventArgs());
                    });
                return _closeWindowCommand;
            }
        }
        public ICommand OKWindowCommand
        {
            get
            {
                if (_OKWindowCommand == null)
                    _OKWindowCommand = new GetCommand<Object>(delegate(Object p)
                    {
                        // OK path: the edited criteria stay in the model and a new clone becomes
                        // the snapshot, so a later Close restores these accepted values rather
                        // than the original ones.
                        _critria = (CalculationCriteria)_model.CalculationCriteria.Clone();
                        RequestClose(this, new EventArgs());
                        // Runs after RequestClose and tells dependent controls through
                        // ControlUpdate to refresh with the accepted factors.
                        GeoCommonUtils.ControlUpdate.ControlUpdate.OnControlUpdate();
                    });
                return _OKWindowCommand;
            }
        }
        #endregion Public members

        /// <summary>
        /// Table of safety factor's package name (for example CEN)
        /// </summary>
        public List<string> PartialFactorPackage
        {
            get
            {
                return _partialFactorPackage;
            }
            set
            {
                _partialFactorPackage = value;
            }
        }

        /// <summary>
        /// Default package of safety partial factor's of is choosen - if not - this is User defined package
        /// </summary>
        public bool IsPartialFactorPackageDefault
        {
            get
            {
                return _isPartialFactorPackageDefault;
            }
            set
            {
                _isPartialFactorPackageDefault = value;
                // The model stores the inverse, so true here means IsUserDefined is false. For
                // example, selecting package 1 sets this to false and marks the criteria
                // user-defined without resetting any factor.
                _model.CalculationCriteria.IsUserDefined = !_isPartialFactorPackageDefault;
                OnPropertyChanged("IsPartialFactorPackageDefault");
                // Only the switch to default touches values. The engine call may rewrite the
                // criteria, so each of the eleven editable factor properties is announced for its
                // binding to reread. Switching to user-defined keeps the current values.
                if (value)
                {
                    _completePartialModel.SetCalculationParameters();
                    OnPropertyChanged("GammaGpA1");
                    OnPropertyChanged("GammaGnA1");
                    OnPropertyChanged("GammaQpA1");
                    OnPropertyChanged("GammaQnA1");
                    OnPropertyChanged("GammaFiPrimM1");
                    OnPropertyChanged("GammaCPrimM1");
                    OnPropertyChanged("GammaGammaM1");
                    OnPropertyChanged("GammaRvR2");
                    OnPropertyChanged("GammaRhR2");
                    OnPropertyChanged("GammaReR2");
                    OnPropertyChanged("Gamma_aR2");
                }
            }
        }

        /// <summary>
        /// Filled package which is has been chosen
        /// </summary>
        public int PartialFactorPackageIndex
        {
            get {
                return _partialFactorPackageIndex;
            }
            set {
                // Equal values are ignored, so rebinding the same index neither reruns the engine
                // call nor raises notifications again.
                if (_partialFactorPackageIndex != value)
                {
                    _partialFactorPackageIndex = value;

                    // Any nonzero index means user-defined and 0 means the default package;
                    // setting the flag through its property also updates the model and, for 0, the
                    // factor values.
                    if (_partialFactorPackageIndex != 0)
                        IsPartialFactorPackageDefault = false;
                    else
                        IsPartialFactorPackageDefault = true;
                    OnPropertyChanged("PartialFactorPackageIndex");
                }
            }
        }

        #region First approach

        public double GammaGpA1
        {
            get { return _model.CalculationCriteria.gammaGp; }
            set {
                // The editable A1 value goes into the live criteria and can be undone only by
                // Close. The notification raised names the package index, not this property.
                _model.CalculationCriteria.gammaGp = value;
                OnPropertyChanged("PartialFactorPackageIndex");
            }
        }

        public double GammaGpA2
        {
            // Read-only reference value looked up in the hardcoded influence table on every read;
            // First throws InvalidOperationException when no row carries the symbol.
            get { return SafetyFactorsCollections.InfluenceColl.Where(item => item.Symbol == "0").First().ValueB; }
        }

        public double GammaGnA1
        {
            get { return _model.CalculationCriteria.gammaGn; }
            set {
                _model.CalculationCriteria.gammaGn = value;
                OnPropertyChanged("PartialFactorPackageIndex");
            }
        }

        public double GammaGnA2
        {
            get { return SafetyFactorsCollections.InfluenceColl.Where(item => item.Symbol == "18").First().ValueB; }
        }

        public double GammaQpA1
        {
            get { return _model.CalculationCriteria.gammaQp; }
            set
            {
                _model.CalculationCriteria.gammaQp = value;
                OnPropertyChanged("PartialFactorPackageIndex");
            }
        }

        public double GammaQpA2
        {
            get { return SafetyFactorsCollections.InfluenceColl.Where(item => item.Symbol == "36").First().ValueB; }
        }

        public double GammaQnA1
        {
            get { return _model.CalculationCriteria.gammaQn; }
            set {
                _model.CalculationCriteria.gammaQn = value;
                OnPropertyChanged("PartialFactorPackageIndex");
            }
        }

        public double GammaQnA2
        {
            get { return SafetyFactorsCollections.InfluenceColl.Where(item => item.Symbol == "54").First().ValueB; }
        }

        #endregion First approach

        #region Second approach

        public double GammaFiPrimM1
        {
            get {
                return _model.CalculationCriteria.gammaPhiPrim;
            }
            set {
                // Same pattern as the A1 factors: the M1 value is written into the live criteria,
                // and only the package index is announced.
                _model.CalculationCriteria.gammaPhiPrim = value;
                OnPropertyChanged("PartialFactorPackageIndex");
            }
        }

        public double GammaFiPrimM2
        {
            // Each M2 reference value is ValueB of its own factor's row.
            get { return SafetyFactorsCollections.SoilParameterColl.Where(item => item.Symbol == "72").First().ValueB; }
        }

        public double GammaCPrimM1
        {
            get { return _model.CalculationCriteria.gammaCPrim; }
            set {
                _model.CalculationCriteria.gammaCPrim = value;
                OnPropertyChanged("PartialFactorPackageIndex");
            }
        }

        public double GammaCPrimM2
        {
            // M2 lookups search SoilParameterColl, not the influence table, with the same
            // exception when the symbol is absent.
            get { return SafetyFactorsCollections.SoilParameterColl.Where(item => item.Symbol == "100").First().ValueB; }
        }

        public double GammaGammaM1
        {
            get { return _model.CalculationCriteria.gammaGamma; }
            set {
                _model.CalculationCriteria.gammaGamma = value;
                OnPropertyChanged("PartialFactorPackageIndex");
            }
        }

        public double GammaGammaM2
        {
            get { return SafetyFactorsCollections.SoilParameterColl.Where(item => item.Symbol == "124").First().ValueB; }
        }

        public double GammaRvR1
        {
            // Reference columns: R1, R3 and R4 read ValueA, ValueC and ValueD of the factor's own
            // row. R2 is the editable factor stored in the model.
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "148").First().ValueA; }
        }

        public double GammaRvR2
        {
            get { return _model.CalculationCriteria.gammaRv; }
            set {
                // The R2 column is the only editable resistance factor; its neighbours in this
                // group are fixed table values.
                _model.CalculationCriteria.gammaRv = value;
                OnPropertyChanged("PartialFactorPackageIndex");
            }
        }

        public double GammaRvR3
        {
            // The same symbol is looked up again for each column, so R1, R3 and R4 of one factor
            // always come from a single row.
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "148").First().ValueC; }
        }

        public double GammaRvR4
        {
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "148").First().ValueD; }
        }

        public double GammaRhR1
        {
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "166").First().ValueA; }
        }

        public double GammaRhR2
        {
            get { return _model.CalculationCriteria.gammaRh; }
            set {
                _model.CalculationCriteria.gammaRh = value;
                OnPropertyChanged("PartialFactorPackageIndex");
            }
        }

        public double GammaRhR3
        {
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "166").First().ValueC; }
        }

        public double GammaRhR4
        {
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "166").First().ValueD; }
        }

        public double GammaReR1
        {
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "184").First().ValueA; }
        }

        public double GammaReR2
        {
            get { return _model.CalculationCriteria.gammaRe; }
            set {
                _model.CalculationCriteria.gammaRe = value;
                OnPropertyChanged("PartialFactorPackageIndex");
            }
        }

        public double GammaReR3
        {
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "184").First().ValueC; }
        }

        public double GammaReR4
        {
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "184").First().ValueD; }
        }

        public double Gamma_aR1
        {
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "202").First().ValueA; }
        }

        public double Gamma_aR2
        {
            // Like the other R2 factors, this is read from and written to the live criteria and is
            // reset by the default package through the engine call.
            get { return _model.CalculationCriteria.gammaA; }
            set {
                _model.CalculationCriteria.gammaA = value;
                OnPropertyChanged("PartialFactorPackageIndex");
            }
        }

        public double Gamma_aR3
        {
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "202").First().ValueC; }
        }

        public double Gamma_aR4
        {
            get { return SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "202").First().ValueD; }
        }

        #endregion Second approach

        #region INotifyPropertyChanged members

        /// <summary>
        /// Raised by both commands; the view closes the window when it receives it.
        /// </summary>
        public event EventHandler RequestClose;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method which implements INotifyPropertyChange members
        /// </summary>
        /// <param name="name"></param>
        private void OnPropertyChanged(string name)
        {
            // A local copy of the delegate means an unsubscribe between the null check and the
            // call cannot leave a null handler to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    
        #endregion INotifyPropertyChanged members
    }
}
