/*
 * Byte-backed enums naming the shape kinds drawn by the viewer, the viewer redraw modes and the
 * chart modes.
 */
namespace GeoSoilProfile.SoilViewer.Resource
{
    public enum ShapeType : byte
    {
        LevelLine,
        VerticalArrow,
        SoilSection,
        ChartLine,
        WaterLine
    }

    public enum ViewerMode : byte
    {
        DrawEverything,
        ResizeContent,
        Water
    }

    public enum ChartMode : byte
    {
        Kxx, Kxy, Ks, Kw
    }
}
