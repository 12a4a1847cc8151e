namespace BIMCommonUtils.Configuration
{
    #region

    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    #endregion

    /// <summary>
    ///     Class that handles serialization and deserialization of configuration file that is
    ///     common for all applications with chosen language and notes
    /// </summary>
    public class BaseApplicationConfiguration:CommonFileUtils
    {
        /// <summary>
        ///     Backing field of the application data path
        /// </summary>
        public string _applicationDataPath;

        /// <summary>
        ///     Backing field of the application temp path
        /// </summary>
        public string _applicationTempPath;

        /// <summary>
        ///     Full path of the configuration file in the application data folder
        /// </summary>
        private string configurationFilePath;

        /// <summary>
        ///     Loaded configuration document
        /// </summary>
        private XmlDocument configuration;

        /// <summary>
        ///     Gets or sets application culture info
        /// </summary>
        public CultureInfo Culture { get; set; }

        /// <summary>
        ///     Path where application binaries are located
        /// </summary>
        protected string ApplicationPath { get; set; }

        /// <summary>
        ///     Path with application data (should be located in application data, e.g.
        ///     Documents and Settings under Windows XP)
        /// </summary>
        protected string ApplicationDataPath
        {
            get { return _applicationDataPath; }
            set { _applicationDataPath = value; }
        }

        /// <summary>
        ///     Gets or sets application temp path (path where temporary files for application are stored (with respect to
        ///     client rights - on Windows Vista or Windows 7 should be stored in AppData/Local folder))
        /// </summary>
        protected string ApplicationTempPath
        {
            get { return _applicationTempPath; }
            set { _applicationTempPath = value; }
        }

        #region Configuration management

        /// <summary>
        ///     Reads the configuration file from file system - handles error, because cannot load configuration,
        ///     we have to burn the application - configuration file should be always valid
        /// </summary>
        /// <param name="configurationFile">Not used, the file is located in the application data folder</param>
        private void ReadConfigurationFile( string configurationFile )
        {
            #region Read the config file

            // ApplicationDataPath must be set first, usually by InitializeFolders; Path.Combine
            // throws ArgumentNullException when it is null.
            this.configurationFilePath = Path.Combine( ApplicationDataPath, "configuration.xml" );
            bool missing = !File.Exists( this.configurationFilePath );
            byte[ ] defaultConfiguration = this.GetConfigurationFile();
            bool sameVersion = false;
            if ( !missing )
            {
                var stream = new MemoryStream( defaultConfiguration );
                var reader = XmlReader.Create( stream );

                var embedded = new XmlDocument();
                embedded.Load( reader );

                var saved = new XmlDocument();
                saved.Load( this.configurationFilePath );
                sameVersion = this.HasSameVersion( saved, embedded );
            }
            // The default is written when the file is missing or its version differs, so user
            // edits in an older file are replaced. With no default bytes nothing is written.
            if ( !sameVersion && defaultConfiguration != null )
            {
                // File.Create truncates an existing file before the default bytes are written.
                var file = File.Create( this.configurationFilePath );

                file.Write( defaultConfiguration, 0, defaultConfiguration.Length );
                file.Close();
            }
            // Load errors are swallowed here, so a broken file surfaces later as an exception from
            // GetLanguage or GetConfigOption.
            try
            {
                this.configuration = new XmlDocument();
                this.configuration.Load( this.configurationFilePath );
            }
            catch
            {
            }
            // Throws when c_ApplicationLanguage is absent, repeated or names an unknown culture.
            var language = this.GetLanguage();
            this.Culture = language;

            #endregion
        }

        /// <summary>
        ///     Compares two configuration files by version number, now is not reliable of course
        /// </summary>
        /// <param name="saved">Saved configuration file</param>
        /// <param name="embedded">Default embedded configuration</param>
        /// <returns>True when both documents have the same version</returns>
        private bool HasSameVersion( XmlDocument saved, XmlDocument embedded )
        {
            string savedVersion = this.GetDocumentVersion( saved ), embeddedVersion = this.GetDocumentVersion( embedded );
            // Trimming makes surrounding whitespace or line breaks in the version text irrelevant.
            // A missing or repeated DocumentVersion yields an empty string, so two documents that
            // both lack it count as the same version.
            return savedVersion.Trim( ) == embeddedVersion.Trim( );
        }

        /// <summary>
        ///     Gets the version from the document
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        private string GetDocumentVersion( XmlDocument document )
        {
            string version;
            string text = version = string.Empty;
            XmlNodeList nodes = document.GetElementsByTagName( "DocumentVersion" );
            // Only exactly one DocumentVersion element counts; zero or several give an empty
            // version.
            if ( nodes != null && nodes.Count == 1 ) text = version = nodes[ 0 ].InnerText.ToString();
            return version;
        }

        /// <summary>
        ///     Loads the default configuration file from resources (if doesn't exists in application data folder)
        /// </summary>
        /// <returns></returns>
        public virtual byte[ ] GetConfigurationFile()
        {
            // The base class supplies no default, so no file is created from it; derived classes
            // return the bytes of their built-in configuration.
            return null;
        }

        /// <summary>
        ///     Gets the configuration node from the embedded configuration
        /// </summary>
        /// <param name="nodeName">Node name</param>
        /// <returns>Resulting node with corresponding values</returns>
        protected XmlNodeList GetConfigNode( string nodeName )
        {
            XmlNodeList nodes = null;
            // Returns null when no document is loaded, and an empty list when no element matches.
            if ( this.configuration != null ) nodes = this.configuration.GetElementsByTagName( nodeName );

            return nodes;
        }

        /// <summary>
        ///     Gets the specified configuration option from the document (application option)
        /// </summary>
        /// <param name="optionName">Name of application option</param>
        /// <returns>Value of the application configuration option</returns>
        protected string GetConfigOption( string optionName )
        {
            // Thrown whenever no configuration document is loaded.
            if ( this.configuration == null ) throw new DirectoryNotFoundException();

            XmlNodeList nodes = this.configuration.GetElementsByTagName( optionName );
            // The option must occur exactly once in the document; the exception carries the option
            // name as its parameter name.
            if ( nodes == null || nodes.Count != 1 ) throw new ArgumentNullException( optionName );

            string value = nodes[ 0 ].InnerText.ToString();
            return value;
        }

        /// <summary>
        ///     Sets up configuration option and saves current values back into the configuration file
        /// </summary>
        /// <param name="optionName">Name of the option to save</param>
        /// <param name="newValue">New value of the option</param>
        protected void SetConfigOption( string optionName, string newValue )
        {
            XmlNodeList nodes;
            if ( this.configuration == null ) throw new DirectoryNotFoundException();

            if ( ( nodes = this.configuration.GetElementsByTagName( optionName ) ).Count != 1 )
                throw new ArgumentNullException( optionName );
            nodes[ 0 ].InnerText = newValue;
            // Every change rewrites the whole document to disk at once.
            this.configuration.Save( this.configurationFilePath );
        }

        /// <summary>
        ///     Gets the language culture from configuration
        /// </summary>
        public CultureInfo GetLanguage()
        {
            string language = this.GetConfigOption( "c_ApplicationLanguage" );
            // An empty stored value maps to the invariant culture; an unknown name throws
            // CultureNotFoundException.
            return new CultureInfo( language != string.Empty
                ? language
                : CultureInfo.InvariantCulture.Name
            );
        }

        /// <summary>
        ///     Saves current language (and culture) into configuration file
        /// </summary>
        public void SaveLanguage( CultureInfo info )
        {
            // The invariant culture has an empty Name, which GetLanguage maps back to the
            // invariant culture.
            this.SetConfigOption( "c_ApplicationLanguage", info.Name );
        }

        /// <summary>
        ///     Saves current language (and culture) into configuration file
        /// </summary>
        public void SaveLanguage( string languageCode )
        {
            // The code is stored unchecked; an invalid code only fails when GetLanguage next runs.
            this.SetConfigOption( "c_ApplicationLanguage", languageCode );
        }

        /// <summary>
        ///     Initializes the folders paths - for application data and application folder
        ///     itself
        /// </summary>
        /// <param name="applicationFolder">Data directory for application</param>
        /// <param name="location">Location of the actual binary</param>
        protected virtual void InitializeFolders( string applicationFolder, string location )
        {
            ApplicationDataPath = GetApplicationDocumentsFolder( applicationFolder );
            // The binary folder is the directory part of location.
            string directory = Path.GetDirectoryName( location );
            ApplicationPath = directory;
            ApplicationTempPath = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
        }

        #endregion
    }
}
