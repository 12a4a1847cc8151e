using GeoSoilProfile.SoilViewer.Resource;

namespace GeoSoilProfile.Services
{
    /// <summary>
    /// Internal contract pairing a shape kind with a whole-number size for each section of the soil
    /// profile.
    /// </summary>
    interface ISoilSegment
    {
        /// <summary>
        /// Get type of soil section
        /// </summary>
        /// <returns>Type of soil section</returns>
        ShapeType SegmentType { get; }

        /// <summary>
        /// Get size of soil section
        /// </summary>
        /// <returns>Size of soil section</returns>
        int SegmentSize { get; }
    }
}
