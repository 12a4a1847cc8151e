/*
 * Raises the unhandled-exception handler directly with a message made from a fresh GUID, then
 * searches every file in the temp folder that matches the log pattern for that exception's type
 * and message, so logs left by earlier runs cannot make it pass.
 */
using System;
using System.IO;
using System.Linq;
using LorneLia.Desktop;
using Xunit;

namespace LorneLia.Tests
{
    public class ErrorLoggerTests
    {
        [Fact]
        public void AnUnhandledExceptionIsAppendedToTheTemporaryLog()
        {
            string marker = Guid.NewGuid().ToString();

            ErrorLogger.CurrentDomain_UnhandledException(null, new UnhandledExceptionEventArgs(new InvalidOperationException(marker), false));

            var logs = Directory.GetFiles(Path.GetTempPath(), "LOG_FOLDER_PREFIX*");
            Assert.Contains(logs, log => File.ReadAllText(log).Contains("InvalidOperationException: " + marker));
        }
    }
}
