using System;

namespace CommonControls.Configuration
{
    /// <summary>
    /// Marks a settings property that is loaded but never saved.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DoNotSaveAttribute : Attribute
    {
    }
}
