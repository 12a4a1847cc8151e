using Microsoft.Practices.Composite.Presentation.Regions;
using Unity;
using GeoSoilDatabase;
using Microsoft.Practices.Composite.Events;
using System.Windows.Controls;
using Dialogs;
using System.Windows;
using System.Security.Cryptography;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Microsoft.Win32;

namespace LorneLia.Desktop
{
    /// <summary>
    /// Represents the main shell presenter of the application
    /// </summary>
    public class ShellPresenter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShellPresenter"/> class.
        /// </summary>
        public ShellPresenter(IShellView view)
        {
            // The view is stored exactly as passed, with no null check. The private setter lets
            // only this class assign it, and the shown code does so only here, so each presenter
            // keeps one view for its whole lifetime.
            View = view;
        }

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        /// <value>The view.</value>
        public IShellView View { get; private set; }
    }
}
