/*
 * Prepares and tears down the WPF desktop application around the shared ProjectProperties
 * instance. The static constructor runs before the instance constructor and hooks the error
 * loggers. The instance constructor sets a wait cursor, adds its own exception and
 * assembly-resolve handlers, edits a provider table, extends DataContext inheritance and stores a
 * model, an engine and criteria in Application.Properties. OnStartup then loads or derives the
 * language settings, applies the culture to resources, passes a feature check, runs the
 * Bootstrapper and attaches text box input handlers before restoring the arrow cursor. OnExit
 * writes the ProjectProperties instance back to a file for the next start.
 */
using static ObfuscatorRuntime.DesktopHooks;

namespace LorneLia.Desktop
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Backing field of ApplicationContext; the startup and exit logic read the context from
        /// ProjectProperties.GetThis, not from this property.
        /// </summary>
        private GeoCommonUtils.Enum.ContextApplicationEnum applicationContext;
        public GeoCommonUtils.Enum.ContextApplicationEnum ApplicationContext
        {
            get
            {
                return applicationContext;
            }

            set
            {
                applicationContext = value;
            }
        }
        /// <summary>
        /// Set true by the constructor and reset to false early in OnStartup; when true at the
        /// later check, OnStartup returns before base.OnStartup and the Bootstrapper.
        /// </summary>
        private bool suppressStartup;

        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            // A true result ends startup before any settings are read; the cursor then stays as
            // the constructor left it, since only later paths reset it to Arrow.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(0))
            {
                return;
            }

            // The local starts as the shared instance itself and is replaced only when a saved
            // file is deserialized.
            GeoCommonUtils.ProjectProperties projectProperties = GeoCommonUtils.ProjectProperties.GetThis;
            // Written into the shared instance first, because the Bootstrapper's module catalog
            // reads ContextApplication from it to choose between the side menu and the tab layout.
            projectProperties.ContextApplication = (GeoCommonUtils.Enum.ContextApplicationEnum)1;
            suppressStartup = false;
            Dialogs.View.AboutDialogView.ApplicationContext = projectProperties.ContextApplication;

            if (projectProperties.ContextApplication == (GeoCommonUtils.Enum.ContextApplicationEnum)1)
            {
                System.IO.Stream stream = null;
                string[] pathParts = new string[1];
                // The suffix is appended by string concatenation, and Path.Combine with a single
                // element returns that element unchanged, so the suffix must supply its own
                // separator.
                pathParts[0] = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) +
                               OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(0);
                string settingsPath = System.IO.Path.Combine(pathParts);
                // The inner catch swallows any failure (unreadable file, failed cast, unknown
                // culture name), so startup continues with whatever values were set before the
                // failure; the outer finally closes the stream if it is still open.
                try
                {
                    try
                    {
                        if (System.IO.File.Exists(settingsPath))
                        {
                            stream = System.IO.File.Open(settingsPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                            formatter.Binder = new BIMCommonUtils.SavedTypesBinder(typeof(GeoCommonUtils.ProjectProperties));
                            // The deserialized copy replaces only the local; the shared instance
                            // receives just the values copied below.
                            projectProperties = (GeoCommonUtils.ProjectProperties)formatter.Deserialize(stream);
                            stream.Close();
                            stream.Dispose();
                        }
                        else
                        {
                            // Without a saved file, one language taken from the current culture
                            // serves as both working and printout language.
                            // CultureInfo.GetCultureInfo throws for a name it doesn't know, which
                            // the catch below absorbs.
                            string language = GetLanguageFromCulture(System.Globalization.CultureInfo.CurrentCulture);
                            projectProperties.WorkingLanguage = language;
                            Dialogs.Culture.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo(language);
                            projectProperties.PrintoutLanguage = language;
                            Dialogs.Culture.CurrentReportCulture = System.Globalization.CultureInfo.GetCultureInfo(language);
                            projectProperties.IsMetricStructureDimension = true;
                        }
                        // After a load, only these three values move into the shared instance.
                        // Without a file, the local and GetThis are the same object, so the
                        // language lines assign values to themselves.
                        GeoCommonUtils.ProjectProperties.GetThis.WorkingLanguage = projectProperties.WorkingLanguage;
                        GeoCommonUtils.ProjectProperties.GetThis.PrintoutLanguage = projectProperties.PrintoutLanguage;
                        GeoCommonUtils.ProjectProperties.GetThis.IsMetricStructureDimension = true;
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }
                }
                // Repeated outside the try so the metric flag is set even when the inner block
                // failed before reaching it.
                GeoCommonUtils.ProjectProperties.GetThis.IsMetricStructureDimension = true;
            }

            // This is outside the try, so a WorkingLanguage that CultureInfo rejects, null
            // included, throws out of OnStartup.
            BIMCommonUtils.Resources.CultureInfoResourceManager.CultureInfo =
                new System.Globalization.CultureInfo(projectProperties.WorkingLanguage);
            // The UI culture of the startup thread follows the same culture, so resource lookups
            // on this thread use the chosen language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = BIMCommonUtils.Resources.CultureInfoResourceManager.CultureInfo;
            CommunicationComponents.Properties.Resources.Culture = BIMCommonUtils.Resources.CultureInfoResourceManager.CultureInfo;

            // Fifteen assemblies, each named by a type token, get their resource managers
            // replaced; these calls come after the culture has been stored in
            // CultureInfoResourceManager.CultureInfo.
            ReplaceResourceManagers(16777270);
            ReplaceResourceManagers(16777272);
            ReplaceResourceManagers(16777273);
            ReplaceResourceManagers(16777278);
            ReplaceResourceManagers(16777282);
            ReplaceResourceManagers(16777276);
            ReplaceResourceManagers(16777277);
            ReplaceResourceManagers(16777284);
            ReplaceResourceManagers(16777285);
            ReplaceResourceManagers(16777274);
            ReplaceResourceManagers(16777275);
            ReplaceResourceManagers(16777283);
            ReplaceResourceManagers(16777262);
            ReplaceResourceManagers(16777265);
            ReplaceResourceManagers(16777267);

            if (suppressStartup)
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                return;
            }

            base.OnStartup(e);
            GeoSoilDatabase.LocalizationNameEnum localization = GeoSoilDatabase.GeoSettings.GetEnumDBName2(
                System.Globalization.CultureInfo.GetCultureInfo(GeoCommonUtils.ProjectProperties.GetThis.WorkingLanguage));
            // When the working language maps to none of the three accepted database values, the
            // mapping is taken again from the language derived from the current culture.
            if (localization != (GeoSoilDatabase.LocalizationNameEnum)48 &&
                localization != (GeoSoilDatabase.LocalizationNameEnum)33 &&
                localization != (GeoSoilDatabase.LocalizationNameEnum)1)
            {
                localization = GeoSoilDatabase.GeoSettings.GetEnumDBName(
                    new System.Globalization.CultureInfo(GetLanguageFromCulture(System.Globalization.CultureInfo.CurrentCulture)));
            }

            System.Windows.SplashScreen splashScreen = new System.Windows.SplashScreen(
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(122));
            // autoClose true lets WPF close the splash screen on its own once startup work is
            // dispatched; topMost false keeps it from covering other windows.
            splashScreen.Show(true, false);

            if (!MenuModule.WelvidexProtection.ValidateFeature(
                    System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString().Substring(0, 4),
                    OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(208),
                    false,
                    System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName))
            {
                System.Windows.Application.Current.Shutdown();
                return;
            }

            // Builds the container, the Shell and the modules; see Bootstrapper for the
            // registrations and the context-dependent module list.
            Bootstrapper bootstrapper = new Bootstrapper();
            bootstrapper.Run();

            // Class handlers act on every instance of the resolved type and its subclasses.
            // EnterPressed casts the sender to TextBox, so that type has to be TextBox or derive
            // from it.
            System.Type handlerOwnerType = System.Type.GetTypeFromHandle(
                CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(16777257));
            System.Windows.EventManager.RegisterClassHandler(handlerOwnerType, System.Windows.UIElement.PreviewMouseLeftButtonDownEvent,
                new System.Windows.Input.MouseButtonEventHandler(this.SelectivelyIgnoreMouseButton));
            System.Windows.EventManager.RegisterClassHandler(handlerOwnerType, System.Windows.UIElement.GotKeyboardFocusEvent,
                new System.Windows.RoutedEventHandler(this.SelectAllText));
            System.Windows.EventManager.RegisterClassHandler(handlerOwnerType, System.Windows.Controls.Control.MouseDoubleClickEvent,
                new System.Windows.RoutedEventHandler(this.SelectAllText));
            System.Windows.EventManager.RegisterClassHandler(handlerOwnerType, System.Windows.UIElement.PreviewKeyDownEvent,
                new System.Windows.Input.KeyEventHandler(this.EnterPressed));

            // Clears the wait cursor that the constructor set, once all startup work is done.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Resolves the token to a type handle, then a Type, and hands that type's assembly to the
        /// resource-manager replacement.
        /// </summary>
        private static void ReplaceResourceManagers(int typeToken)
        {
            BIMCommonUtils.Resources.CultureInfoResourceManager.ReplaceAllResourceManagers(
                System.Type.GetTypeFromHandle(
                    CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(typeToken)).Assembly);
        }

        protected override void OnExit(System.Windows.ExitEventArgs e)
        {
            // In any other context this returns before base.OnExit, so the Exit event isn't raised
            // through the base class and nothing is saved.
            if (GeoCommonUtils.ProjectProperties.GetThis.ContextApplication != (GeoCommonUtils.Enum.ContextApplicationEnum)1)
            {
                return;
            }

            base.OnExit(e);
            try
            {
                string[] data = new string[1];
                // Built like the startup path: common application data folder concatenated with a
                // suffix that must carry its own separator.
                data[0] = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) +
                          OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(250);
                string filePath = System.IO.Path.Combine((string[])data);
                string folderPath = System.IO.Path.GetDirectoryName(filePath);
                // The folder may not exist on first exit, and File.Open does not create missing
                // directories.
                if (System.IO.Directory.Exists(folderPath) == false)
                {
                    System.IO.Directory.CreateDirectory(folderPath);
                }

                // Deleting first means the new file can't keep trailing bytes of a longer earlier
                // file under OpenOrCreate.
                if (System.IO.File.Exists(filePath) == true)
                {
                    System.IO.File.Delete(filePath);
                }

                System.IO.Stream fileStream = System.IO.File.Open(filePath, System.IO.FileMode.OpenOrCreate);
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The whole shared instance is written, although startup reads back only the two
                // languages and the metric flag.
                formatter.Serialize(fileStream, GeoCommonUtils.ProjectProperties.GetThis);
                fileStream.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps a culture name to one of a few fixed language strings. Every branch overwrites the
        /// initial value, and a null name takes the same result as the final else. Callers pass the
        /// result to CultureInfo, so each returned string must be a culture name it accepts.
        /// </summary>
        private static string GetLanguageFromCulture(System.Globalization.CultureInfo cultureInfo)
        {
            string cultureString = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(372);
            string cultureName = cultureInfo.Name;
            if (cultureName == null)
            {
                cultureString = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(442);
            }
            else if (cultureName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(386))
            {
                cultureString = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(414);
            }
            else if (cultureName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(400))
            {
                cultureString = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(428);
            }
            else
            {
                cultureString = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(442);
            }

            return cultureString;
        }

        public App()
        {
            // A true result skips the whole constructor: no handlers, no provider row and no
            // Properties entries.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(4))
            {
                return;
            }

            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
            suppressStartup = true;
            bj(this);
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            // The static constructor has already subscribed the ErrorLogger handler, so that
            // handler is invoked before this one.
            System.AppDomain.CurrentDomain.UnhandledException += new System.UnhandledExceptionEventHandler(
                CurrentDomain_UnhandledException);
            // Subscribed before anything else in the constructor can need an assembly the runtime
            // can't find on its own.
            System.AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(OnAssemblyResolve);

            // Runs in the constructor, so the provider row exists before OnStartup and the
            // Bootstrapper start.
            TryRegisterSQLiteProvider();

            // Makes the resolved type an owner of DataContextProperty, so that type can use
            // DataContext.
            System.Windows.FrameworkElement.DataContextProperty.AddOwner(
                System.Type.GetTypeFromHandle(
                    CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(16777290)));
            // Gives a second type inheriting DataContext metadata with a change callback.
            // OverrideMetadata throws if called twice for the same type, which the
            // once-per-process constructor avoids.
            System.Windows.FrameworkElement.DataContextProperty.OverrideMetadata(
                System.Type.GetTypeFromHandle(
                    CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(16777298)),
                new System.Windows.FrameworkPropertyMetadata((object)null, System.Windows.FrameworkPropertyMetadataOptions.Inherits,
                    new System.Windows.PropertyChangedCallback(OnDataContextChanged)));

            // The reads that follow cast stored values, so each key they use must name an entry
            // holding the cast type, or the cast or a null dereference throws.
            this.Properties[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    456)] = new SheetPileWallClassModel.SheetPileWallModel();

            ((SheetPileWallClassModel.SheetPileWallModel)this.Properties[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    496)]).CalculationCriteria.IsUserDefined = false;

            this.Properties[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    536)] = new SheetPileWallAlgorithm.Engine();

            ((SheetPileWallAlgorithm.Engine)this.Properties[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    552)]).Initialize(
                (SheetPileWallClassModel.SheetPileWallModel)this.Properties[
                    OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                        568)]);

            ((SheetPileWallAlgorithm.Engine)this.Properties[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    608)]).SetCalculationParameters();

            this.Properties[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    624)] = new SheetPileWallClassModel.Critria.CalculationCriteria();

            ((SheetPileWallClassModel.Critria.CalculationCriteria)this.Properties[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    676)]).IsUserDefined = false;
        }

        protected void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            // ExceptionObject.ToString() gives the exception type, message and stack trace as the
            // entry text.
            System.Diagnostics.EventLog.WriteEntry(
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    728), e.ExceptionObject.ToString(), System.Diagnostics.EventLogEntryType.Error);
        }

        /// <summary>
        /// DataGrid columns aren't in the visual tree and don't inherit DataContext, so the new
        /// value is pushed to each column by hand. Columns added after the change keep their
        /// previous value, and any other element type is ignored.
        /// </summary>
        public static void OnDataContextChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var gridView = d as System.Windows.Controls.DataGrid;
            if (gridView == null)
            {
                return;
            }

            foreach (var column in gridView.Columns)
            {
                column.SetValue(System.Windows.FrameworkElement.DataContextProperty, e.NewValue);
            }
        }

        protected void TryRegisterSQLiteProvider()
        {
            // Returns without changes unless the check is true.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(8))
            {
                return;
            }

            var sqLiteFactoryType = System.Type.GetType(
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    760));
            // A missing section yields null and throws at the table lookup, and a failed
            // Type.GetType throws when AssemblyQualifiedName is read below.
            var ds = (System.Data.DataSet)System.Configuration.ConfigurationManager.GetSection(
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1004));
            var dt = ds.Tables[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1030)];
            // The break stops after the first matching row, so at most one existing entry is
            // deleted before the new one is added.
            foreach (System.Data.DataRow r in dt.Rows)
            {
                var typeName = (string)r[
                    OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                        1072)];
                if (typeName.StartsWith(
                    OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                        1102)))
                {
                    r.Delete();
                    break;
                }
            }

            var row = dt.NewRow();
            row[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1142)] =
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1154);
            row[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1198)] =
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1228);
            row[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1268)] =
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1294);
            // Stores the factory type's full assembly-qualified name so the entry names the exact
            // type found above.
            row[
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1376)] = sqLiteFactoryType.AssemblyQualifiedName;
            dt.Rows.Add(row);

            // AcceptChanges removes rows marked deleted and marks the added row unchanged, which
            // commits the swap in the in-memory table.
            dt.AcceptChanges();
        }

        protected System.Reflection.Assembly OnAssemblyResolve(object sender, System.ResolveEventArgs e)
        {
            // Returning null for other names leaves their resolution to other handlers or to the
            // normal failure.
            if (!e.Name.StartsWith(
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1422)))
            {
                return null;
            }

            string folderPath = System.IO.Path.GetDirectoryName(
                System.Reflection.Assembly.GetExecutingAssembly().Location);

            // The machine-level environment variable picks one of two subfolders beside the
            // executing assembly; the file name is appended after that choice.
            if (System.Environment.GetEnvironmentVariable(
                    OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                        1462),
                    System.EnvironmentVariableTarget.Machine) ==
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1510))
            {
                folderPath = System.IO.Path.Combine(folderPath,
                    OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                        1520));
            }
            else
            {
                folderPath = System.IO.Path.Combine(folderPath,
                    OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                        1530));
            }

            folderPath = System.IO.Path.Combine(folderPath,
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1540));

            // Detaching before the load means this handler serves at most one request, even if
            // LoadFile then throws for a missing file. Removal works because delegates compare
            // equal by target and method.
            System.AppDomain.CurrentDomain.AssemblyResolve -= new System.ResolveEventHandler(OnAssemblyResolve);

            return System.Reflection.Assembly.LoadFile(folderPath);
        }

        protected override void OnLoadCompleted(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnLoadCompleted(e);
            this.InitializeHelpMenu();
        }

        /// <summary>
        /// FirstOrDefault stops the lazy walk at the first Menu found. With no Menu, or a null
        /// MainWindow, which the walk treats as having no children, null is passed on.
        /// </summary>
        private void InitializeHelpMenu()
        {
            var firstMenu = System.Linq.Enumerable.FirstOrDefault(
                FindVisualChildren<System.Windows.Controls.Menu>(System.Windows.Application.Current.MainWindow));
            BIMCommonUtils.HelpOnlineHelper.InitializeHelpOnlineMenu(firstMenu,
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(
                    1588));
        }

        /// <summary>
        /// Depth-first pre-order walk: each matching child is yielded before its own descendants.
        /// For Window, Grid, then a Menu and a Border holding another Menu, the outer Menu comes
        /// first.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> FindVisualChildren<T>(System.Windows.DependencyObject depObj) where T : System.Windows.DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    var child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Runs once, before the instance constructor. CurrentDispatcher is the dispatcher of the
        /// thread that first touches App.
        /// </summary>
        static App()
        {
            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
            System.AppDomain.CurrentDomain.UnhandledException += new System.UnhandledExceptionEventHandler(
                ErrorLogger.CurrentDomain_UnhandledException);
            System.Windows.Threading.Dispatcher.CurrentDispatcher.UnhandledException +=
                new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(
                    ErrorLogger.CurrentDispatcher_UnhandledException);
        }

        protected void EnterPressed(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Runs on PreviewKeyDown, before the TextBox handles the key, and doesn't set Handled,
            // so Return and Tab still do their normal work after the text is pushed to the binding
            // source.
            if (e.Key == System.Windows.Input.Key.Return || e.Key == System.Windows.Input.Key.Tab)
            {
                System.Windows.Data.BindingExpression be =
                    ((System.Windows.Controls.TextBox)sender).GetBindingExpression(
                        System.Windows.Controls.TextBox.TextProperty);
                if (be != null)
                {
                    be.UpdateSource();
                }
            }
        }

        protected void SelectivelyIgnoreMouseButton(
            object sender,
            System.Windows.Input.MouseButtonEventArgs e)
        {
            // OriginalSource that isn't a UIElement, such as a text element, gives null and the
            // click passes through unchanged.
            System.Windows.DependencyObject parent =
                e.OriginalSource as System.Windows.UIElement;
            while (parent != null && !(parent is System.Windows.Controls.TextBox))
            {
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
            }

            if (parent != null)
            {
                System.Windows.Controls.TextBox textBox =
                    (System.Windows.Controls.TextBox)parent;
                // Marking an unfocused TextBox's click handled stops it from placing the caret, so
                // the select-all done on GotKeyboardFocus survives the click; clicks on an already
                // focused TextBox go through.
                if (!textBox.IsKeyboardFocusWithin)
                {
                    textBox.Focus();
                    e.Handled = true;
                }
            }
        }

        protected void SelectAllText(object sender, System.Windows.RoutedEventArgs e)
        {
            // Uses OriginalSource, so only a TextBox that is itself the source of the focus or
            // double-click event has its text selected.
            System.Windows.Controls.TextBox textBox =
                e.OriginalSource as System.Windows.Controls.TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }
    }
}
