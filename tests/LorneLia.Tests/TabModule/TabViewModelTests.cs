/*
 * Checks that a tab view model sets itself as its view's current view model. It also checks that
 * results turn on only when the soil profile behind its results service holds a soil.
 */
using System.ComponentModel;
using GeoSoilProfile;
using ResultsModule;
using TabModule.View;
using TabModule.ViewModel;
using Xunit;

namespace LorneLia.Tests
{
    public class TabViewModelTests
    {
        private class View : ITabView
        {
            public ITabViewModel CurrentViewModel { get; set; }
            public int TabControlIndex { get; set; }
            public ICollectionView TabControlItems { get; set; }
            public void RefreshItems() { }
        }

        [Fact]
        public void VerificationOpensOnlyOnceTheProfileHoldsASoil()
        {
            var view = new View();
            // A new GeoDataService holds no soil, so results stay disabled.
            var empty = new TabViewModel(view, new ResultsService(new GeoDataService()));
            Assert.Same(empty, view.CurrentViewModel);
            Assert.False(empty.ResultsEnabled);

            var withSoils = new TabViewModel(new View(), new ResultsService(SoilProfile.SandClayGravel()));
            Assert.True(withSoils.ResultsEnabled);
        }
    }
}
