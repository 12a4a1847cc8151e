using System;
using System.Windows.Threading;

namespace LorneLia.Desktop
{
  /// <summary>
  /// To log application errors
  /// </summary>
  public static class ErrorLogger
  {
    static readonly string applicationName;
    static readonly string tmpLogDir;

    static ErrorLogger()
    {
        // Failures are swallowed so the type still initializes. An exception escaping a static
        // constructor would make every later use of ErrorLogger throw TypeInitializationException.
        try
        {
            applicationName = System.IO.Path.GetFileNameWithoutExtension(
                                      System.Diagnostics.Process.GetCurrentProcess().
                                                                 MainModule.FileName).
                                      Replace("PROCESS_NAME_SUFFIX", "");
            tmpLogDir = System.IO.Path.GetTempPath() + "LOG_FOLDER_PREFIX" + applicationName + "LOG_FOLDER_SUFFIX";
            // Does nothing when the folder already exists, so later runs reuse it.
            System.IO.Directory.CreateDirectory(tmpLogDir);
        }
        catch {}
    }

    /// <summary>
    /// Logs errors raised on the dispatcher thread.
    /// </summary>
    /// <param name="sender">Error source</param>
    /// <param name="e">Error data</param>
    public static void CurrentDispatcher_UnhandledException(object sender, 
                                                            DispatcherUnhandledExceptionEventArgs e)
    {
        try
        {
            string message = e.Exception + System.Environment.NewLine;
            // The name depends only on the process start time, so every error of one run is
            // appended to the same file.
            string logFile = tmpLogDir +
                             System.Diagnostics.Process.GetCurrentProcess().StartTime.ToString("LOG_DATE_FORMAT") +
                             "LOG_FILE_EXTENSION";
            System.IO.File.AppendAllText(logFile, message);
        }
        catch
        {
            // Avoid errors when trying to log the error
        }
    }

    /// <summary>
    /// Logs all unhandled errors.
    /// </summary>
    /// <param name="sender">Error source</param>
    /// <param name="e">Error data</param>
    public static void CurrentDomain_UnhandledException(object sender, 
                                                        UnhandledExceptionEventArgs e)
    {
        // A failure while logging must not raise a second exception from inside the
        // unhandled-exception handler.
        try
        {
            string message = e.ExceptionObject + System.Environment.NewLine;
            string logFile = tmpLogDir +
                             System.Diagnostics.Process.GetCurrentProcess().StartTime.ToString("LOG_DATE_FORMAT") +
                             "LOG_FILE_EXTENSION";
            System.IO.File.AppendAllText(logFile, message);
        }
        catch
        {
            // Avoid errors when trying to log the error
        }
    }
  }
}
