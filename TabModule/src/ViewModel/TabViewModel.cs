using ResultsModule;
using TabModule.View;

namespace TabModule.ViewModel
{
    /// <summary>
    /// View model of the page switcher; it becomes its view's DataContext, which the side menu's
    /// verification element reads.
    /// </summary>
    public class TabViewModel : ITabViewModel
    {
        private readonly IResultsService _resultsService;

        public TabViewModel(ITabView view, IResultsService resultsService)
        {
            _resultsService = resultsService;
            CurrentView = view;
            CurrentView.CurrentViewModel = this;
        }

        public ITabView CurrentView { get; private set; }

        /// <summary>
        /// Results may be shown only once the soil profile holds a soil.
        /// </summary>
        public bool ResultsEnabled
        {
            get { return _resultsService.IsAnySoil; }
        }
    }
}
