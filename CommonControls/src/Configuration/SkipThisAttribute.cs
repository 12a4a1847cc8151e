using System;

namespace CommonControls.Configuration
{
    /// <summary>
    /// Marks a settings property that is neither loaded nor saved.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SkipThisAttribute : Attribute
    {
    }
}
