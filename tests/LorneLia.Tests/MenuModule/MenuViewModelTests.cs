using System.Linq;
using System.Runtime.Serialization;
using MenuModule.ViewModel;
using SheetPileWallClassModel;
using SheetPileWallModule.Manufacturers;
using Xunit;

namespace LorneLia.Tests
{
    public class MenuViewModelTests
    {
        [Fact]
        public void ANewProjectsWallTakesTheDefaultProfileWithItsSectionModuli()
        {
            // The constructor builds the menu's WPF commands; the defaults of New use none of it.
            var menu = (MenuViewModel)FormatterServices.GetUninitializedObject(typeof(MenuViewModel));
            Profile profile = new ManufacturerRepository().Manufacturers.First().Types.First().Profiles.First();

            var wall = menu.SetDefaultXMLData(new SheetPileWallModel()).WallGeometry;

            Assert.Equal(profile.Name, wall.ManufacturerProfile);
            Assert.Equal(profile.Steels.First().Fy, wall.fy);
            // The wall screen keeps its profile when it is the same one, so the moduli come from here.
            Assert.Equal(profile.Wel, wall.Wel);
            Assert.Equal(profile.Wpl, wall.Wpl);
        }
    }
}
