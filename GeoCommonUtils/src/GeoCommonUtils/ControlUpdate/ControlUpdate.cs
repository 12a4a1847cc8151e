using System.Collections.Generic;

namespace GeoCommonUtils.ControlUpdate
{
    /// <summary>
    /// Keeps the registered screens and tells each of them to refresh.
    /// </summary>
    public static class ControlUpdate
    {
        private static readonly List<IControlUpdate> controls = new List<IControlUpdate>();

        public static void Add(IControlUpdate control)
        {
            if (!controls.Contains(control))
                controls.Add(control);
        }

        public static void OnControlUpdate()
        {
            foreach (IControlUpdate control in controls.ToArray())
                control.ControlUpdate();
        }
    }
}
