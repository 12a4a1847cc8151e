using PilesModule.ViewModel;
using ResultsModule;
using ResultsModule.Resource;
using Xunit;

namespace LorneLia.Tests
{
    public class SolveModelViewModelTests
    {
        [Fact]
        public void ChoosingZonesShowsThemAndKeepsZoneIWithinThePile()
        {
            PileDataModel pile = PileDataModel.GetPileModel();
            var viewModel = new SolveModelViewModel(null);
            double hI = pile.HI;
            try
            {
                viewModel.SupportsDistributionAlongAxis = ResultsModuleStrings.Pile_M_Positioning_01;
                Assert.Equal(PileDataModel.AllSupportsDistributions.Zones, pile.CurrentSupportsDistribution);
                Assert.False(viewModel.AIsVisible);
                Assert.True(viewModel.ZonesAreVisible);

                // A zone I longer than the pile is refused; a shorter one leaves the rest to zone II.
                viewModel.HI = pile.Length + 1;
                Assert.Equal(hI, pile.HI);
                viewModel.HI = pile.Length / 4;
                Assert.Equal(pile.Length * 3 / 4, viewModel.HII);

                // A name not in the list, as the combo box sends while its list is rebuilt, keeps the choice.
                viewModel.SupportsDistributionAlongAxis = null;
                Assert.Equal(PileDataModel.AllSupportsDistributions.Zones, pile.CurrentSupportsDistribution);
                Assert.Equal(ResultsModuleStrings.Pile_M_Positioning_01, viewModel.SupportsDistributionAlongAxis);
            }
            finally
            {
                viewModel.SupportsDistributionAlongAxis = ResultsModuleStrings.Pile_M_Positioning_00;
                pile.HI = hI;
            }
        }
    }
}
