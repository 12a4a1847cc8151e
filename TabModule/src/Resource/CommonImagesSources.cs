/*
 * Exposes embedded images as WPF ImageSource values: each static property passes one member of
 * CommonImages through ImagesConverter.BitmapSourceFromImage and returns the result. Nothing is
 * cached, so every read of a property calls the converter again. The four static methods at the
 * end return some of those properties under menu-oriented names, so callers that use them depend
 * on which property each method returns, not on CommonImages directly.
 */
using System.Windows.Media;
using BIMCommonUtils;

namespace TabModule.Resource
{
    /// <summary>
    /// Has only static members and no state, so an instance carries nothing.
    /// </summary>
    public class CommonImagesSources
    {
        /// <summary>
        /// Each property shares its name with the CommonImages member it converts, so renaming a
        /// resource means renaming the property to match.
        /// </summary>
        public static ImageSource NorvaRo_logo_32
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.NorvaRo_logo_32); }
        }
        public static ImageSource IcoPile_Piles
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.IcoPile_Piles); }
        }
        public static ImageSource IcoPile_Soils
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.IcoPile_Soils); }
        }
        public static ImageSource IcoPile_Result
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.IcoPile_Result); }
        }
        public static ImageSource IcoPile_Report
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.IcoPile_Report); }
        }
        public static ImageSource IcoSheetPileWall_SheetPileWallType
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.IcoSheetPileWall_SheetPileWallType); }
        }
        public static ImageSource IcoSheetPileWall_SheetPileWallCharacterystics
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.IcoSheetPileWall_SheetPileWallCharacterystics); }
        }
        /// <summary>
        /// These properties use the same pattern as those above and keep the resource names as they
        /// stand.
        /// </summary>
        public static ImageSource ico_typy_polaczenia
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.ico_typy_polaczenia); }
        }
        public static ImageSource ico_weryfikacja_polaczenia
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.ico_weryfikacja_polaczenia); }
        }
        public static ImageSource ico_notka_obliczeniowa
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.ico_notka_obliczeniowa); }
        }
        public static ImageSource ico_elementy
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.ico_elementy); }
        }
        public static ImageSource ico_laczniki
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.ico_laczniki); }
        }
        public static ImageSource ico_bazy_danych
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.ico_bazy_danych); }
        }
        public static ImageSource ico_konfiguracja
        {
            get { return ImagesConverter.BitmapSourceFromImage(CommonImages.ico_konfiguracja); }
        }

        // The side menu's icons, one getter a menu element: wall types, soils, wall
        // characteristics and verification.
        public static ImageSource GetSheetPileWallTypesIcon()
        {
            // Because this returns a property rather than a stored value, each call runs a fresh
            // conversion; pointing the menu at another image means changing only this line.
            return IcoSheetPileWall_SheetPileWallType;
        }
        public static ImageSource GetSoilsIcon()
        {
            // The soils icon is the same IcoPile_Soils property used elsewhere, so changing that
            // property's source image changes this menu icon too.
            return IcoPile_Soils;
        }
        public static ImageSource GetSheetPileWallCharacteristicsIcon()
        {
            return IcoSheetPileWall_SheetPileWallCharacterystics;
        }
        public static ImageSource GetVerificationIcon()
        {
            // This shares ico_weryfikacja_polaczenia with every other reader of that property, so
            // editing that property affects this icon as well.
            return ico_weryfikacja_polaczenia;
        }
    }
}
