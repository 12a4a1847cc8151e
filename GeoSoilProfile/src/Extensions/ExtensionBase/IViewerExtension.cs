/*
 * Defines an extension that supplies WPF elements to the soil viewer. Initialize and Resize
 * receive the viewer's width, offset and scale, and GetShapes returns the elements to draw.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using GeoSoilProfile.SoilViewer;

namespace GeoSoilProfile.Extensions.ExtensionBase
{
    public interface IViewerExtension
    {
        #region IViewerExtension methods
        List<FrameworkElement> GetShapes();
        void Initialize(double viewerWidth, double viewerOffset, double viewerScale);
        void Resize(double viewerWidth, double viewerOffset, double viewerScale);
        #endregion
    }
}
