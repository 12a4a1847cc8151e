namespace TabModule
{
    public static class Constants
    {
        public static class SidebarMenu
        {
            /// <summary>
            /// The shell's tab region in the stand-alone program, which holds the side menu.
            /// </summary>
            public const string RegionName = "SideMenuRegion";
        }
    }
}
