using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using GeoCommonUtils.ControlUpdate;
using GeoSoilDatabase;
using SheetPileWallClassModel;
using SheetPileWallClassModel.Results;

namespace SheetPileWallModule.ViewModel
{
    /// <summary>
    /// The results screen: runs the calculation of the wall and shows the results it leaves on the
    /// model, the new model's once another has been opened.
    /// </summary>
    public class ResultsViewModel : INotifyPropertyChanged, IControlUpdate
    {
        private ISheetPileWallService _sheetPileWallService;
        private ICommand _calculateCommand;

        public ResultsViewModel(ISheetPileWallService sheetPileWallService)
        {
            _sheetPileWallService = sheetPileWallService;
            GeoCommonUtils.ControlUpdate.ControlUpdate.Add(this);
        }

        public void ControlUpdate()
        {
            OnPropertyChanged("Results");
        }

        public SheetPileWallResult Results
        {
            get { return (Application.Current.Properties["SheetPileWallModel"] as SheetPileWallModel).Results; }
        }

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
                        OnPropertyChanged("Results");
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
