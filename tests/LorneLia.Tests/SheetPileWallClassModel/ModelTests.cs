using System.Collections.Generic;
using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.CharacteristicPoints;
using SheetPileWallClassModel.Helpers;
using Xunit;

namespace LorneLia.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// The depth search tries each depth on a clone of the layers, so a clone must own its
        /// points, soils and forces; only Ead stays shared.
        /// </summary>
        [Fact]
        public void ClonedLayersOwnTheirPointsSoilsAndForces()
        {
            var layer = new SoilLayer { UpPoint = new CharacteristicPoint { z = -1 }, DownPoint = new CharacteristicPoint { z = -3 } };
            layer.UpPoint.SoilParameters.phiPrimk = 30;
            layer.Eagk.Force = 5;
            var layers = new List<SoilLayer> { layer };

            var clone = GenHelper<SoilLayer>.ListCloneHelper(layers)[0];
            clone.DownPoint.z = -4;
            clone.UpPoint.SoilParameters.phiPrimk = 20;
            clone.UpPoint.LeftSoilParameters.h = 2;
            clone.Eagk.Force = 7;

            Assert.Equal(2, layer.h);
            Assert.Equal(3, clone.h);
            Assert.Equal(30, layer.UpPoint.SoilParameters.phiPrimk);
            Assert.Equal(0, layer.UpPoint.LeftSoilParameters.h);
            Assert.Equal(5, layer.Eagk.Force);
            Assert.NotSame(layer.Ead, clone.Ead);
        }
    }
}
