/*
 * Checks that ControlUpdate.OnControlUpdate calls ControlUpdate once on each IControlUpdate
 * registered with Add.
 */
using GeoCommonUtils.ControlUpdate;
using Xunit;

namespace LorneLia.Tests
{
    public class ControlUpdateTests
    {
        private sealed class Screen : IControlUpdate
        {
            public int Updates;

            public void ControlUpdate()
            {
                Updates++;
            }
        }

        [Fact]
        public void EveryRegisteredScreenRefreshes()
        {
            var first = new Screen();
            var second = new Screen();
            // Counting calls on fresh instances keeps the checks independent of any other screens
            // that are registered.
            ControlUpdate.Add(first);
            ControlUpdate.Add(second);

            ControlUpdate.OnControlUpdate();

            Assert.Equal(1, first.Updates);
            Assert.Equal(1, second.Updates);
        }
    }
}
