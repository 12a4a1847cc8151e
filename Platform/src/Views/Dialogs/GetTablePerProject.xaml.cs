using System.Data;
using System.Windows;
using Platform.ViewModel;

namespace Platform.Views.Dialogs
{
    /// <summary>
    /// Lets the user pick the project whose table of the given label is read.
    /// </summary>
    internal partial class GetTablePerProject : Window
    {
        private GetTablePerProjectViewModel _model = new GetTablePerProjectViewModel();

        public GetTablePerProject(string tableLabel)
        {
            InitializeComponent();
            _model.TableName = tableLabel;
            this.DataContext = _model;
            this.Loaded += (sender, e) => _model.Init(this);
        }

        internal DataTable ReturnValue
        {
            get { return _model.ReturnValue; }
        }
    }
}
