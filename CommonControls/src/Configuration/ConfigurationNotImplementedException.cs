using System;

namespace CommonControls.Configuration
{
    /// <summary>
    /// Thrown when a settings class does not say where its configuration file is.
    /// </summary>
    public class ConfigurationNotImplementedException : Exception
    {
        public ConfigurationNotImplementedException(string message) : base(message)
        {
        }
    }
}
