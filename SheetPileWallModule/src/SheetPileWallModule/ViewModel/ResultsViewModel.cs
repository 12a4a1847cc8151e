using System;
using System.ComponentModel;
using System.Windows;
using BIMCommonUtils.Converters.Units;
using System.Windows.Input;
using GeoCommonUtils.ControlUpdate;
using GeoSoilDatabase;
using SheetPileWallClassModel;
using SheetPileWallClassModel.Results;

namespace SheetPileWallModule.ViewModel
{
    /// <summary>
    /// The results screen: runs the calculation of the wall and shows the results it leaves on the
    /// model, the new model's once another has been opened, in the program's units as the report
    /// prints them.
    /// </summary>
    public class ResultsViewModel : INotifyPropertyChanged, IControlUpdate
    {
        private ISheetPileWallService _sheetPileWallService;
        private ICommand _calculateCommand;
        private readonly RobotUnitSettings _robotUnits = new RobotUnitSettings();

        public ResultsViewModel(ISheetPileWallService sheetPileWallService)
        {
            _sheetPileWallService = sheetPileWallService;
            GeoCommonUtils.ControlUpdate.ControlUpdate.Add(this);
        }

        public void ControlUpdate()
        {
            // An empty name refreshes every value shown.
            OnPropertyChanged(string.Empty);
        }

        public SheetPileWallResult Results
        {
            get { return (Application.Current.Properties["SheetPileWallModel"] as SheetPileWallModel).Results; }
        }

        public string T { get { return UnitsHelper.GetDisplayWithUnit(Math.Abs(Results.t), _robotUnits.RobotStructureDimension); } }

        public string Sd { get { return UnitsHelper.GetDisplayWithUnit(Math.Abs(Results.Sd), _robotUnits.Force); } }

        public string Mmax { get { return UnitsHelper.GetDisplayWithUnit(Math.Abs(Results.PartialResults.Mmax), _robotUnits.RobotMoment); } }

        public string Stress { get { return UnitsHelper.GetDisplayWithUnit(Results.Stress, _robotUnits.RobotStress); } }

        public string Wmin { get { return UnitsHelper.GetDisplayWithUnit(Math.Abs(Results.Wmin), _robotUnits.VolumeUnit); } }

        public ICommand CalculateCommand
        {
            get
            {
                if (_calculateCommand == null)
                {
                    // The wall's depths come from its screen, so the wall is calculated once
                    // that screen has been opened.
                    _calculateCommand = new GetCommand<object>(parameter => _sheetPileWallService.SheetPileWallViewModel != null, parameter =>
                    {
                        _sheetPileWallService.Calculate();
                        // Every screen shows the new results, this one and the report too.
                        GeoCommonUtils.ControlUpdate.ControlUpdate.OnControlUpdate();
                    });
                }
                return _calculateCommand;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
