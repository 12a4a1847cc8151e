/*
 * Checks that GetAllItems orders entries by their stored date, not by the order in which they were
 * added. The entry added second is backdated through the private _date field, so it must come out
 * first.
 */
using System;
using System.Linq;
using System.Reflection;
using BIMCommonUtils.Logger;
using Xunit;

namespace LorneLia.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void EntriesComeOutInTheOrderOfTheirDateAndTime()
        {
            var log = new Logger();
            var today = new LogItem(LogItemTypes.INFO, "today at eight", 4711);
            var yesterday = new LogItem(LogItemTypes.INFO, "yesterday at nine", 4711);
            // If _date is renamed, GetField returns null and the SetValue calls below fail with
            // NullReferenceException.
            FieldInfo date = typeof(LogItem).GetField("_date", BindingFlags.NonPublic | BindingFlags.Instance);
            date.SetValue(today, DateTime.Today.AddHours(8));
            date.SetValue(yesterday, DateTime.Today.AddDays(-1).AddHours(9));
            log.ADD(today, false);
            log.ADD(yesterday, false);
            try
            {
                Assert.Equal(new[] { "yesterday at nine", "today at eight" },
                    log.GetAllItems().Where(item => item.ConnectionId == 4711).Select(item => item.Message));
            }
            finally
            {
                // Connection id 4711 limits both the query above and this cleanup to the entries
                // made here.
                log.Clear(false, 4711);
            }
        }
    }
}
