/*
 * Names Windows special folders by their shell CSIDL integer, so a member cast to int yields that
 * identifier. The Common members name folders shared by all users, while their unprefixed
 * counterparts name the current user's folders.
 */
namespace CommonControls.SpecialFolders
{
    /// <summary>
    /// Special folders by their shell CSIDL identifier.
    /// </summary>
    public enum SpecialFolderEx
    {
        /// <summary>
        /// The values are not contiguous: 0x0001, 0x0003 and 0x0004 have no member, so enumerate
        /// with Enum.GetValues rather than a numeric loop.
        /// </summary>
        Desktop = 0x0000,
        Programs = 0x0002,
        Personal = 0x0005,
        Favorites = 0x0006,
        Startup = 0x0007,
        Recent = 0x0008,
        SendTo = 0x0009,
        StartMenu = 0x000b,
        MyMusic = 0x000d,
        MyVideo = 0x000e,
        DesktopDirectory = 0x0010,
        Fonts = 0x0014,
        Templates = 0x0015,
        CommonStartMenu = 0x0016,
        CommonPrograms = 0x0017,
        CommonStartup = 0x0018,
        CommonDesktopDirectory = 0x0019,
        ApplicationData = 0x001a,
        LocalApplicationData = 0x001c,
        InternetCache = 0x0020,
        Cookies = 0x0021,
        History = 0x0022,
        CommonApplicationData = 0x0023,
        Windows = 0x0024,
        System = 0x0025,
        ProgramFiles = 0x0026,
        MyPictures = 0x0027,
        Profile = 0x0028,
        SystemX86 = 0x0029,
        ProgramFilesX86 = 0x002a,
        CommonProgramFiles = 0x002b,
        CommonProgramFilesX86 = 0x002c,
        CommonTemplates = 0x002d,
        CommonDocuments = 0x002e,
        CommonAdminTools = 0x002f,
        AdminTools = 0x0030
    }
}
