namespace GeoCommonUtils.ControlUpdate
{
    /// <summary>
    /// A screen that refreshes itself when the project data is replaced.
    /// </summary>
    public interface IControlUpdate
    {
        void ControlUpdate();
    }
}
