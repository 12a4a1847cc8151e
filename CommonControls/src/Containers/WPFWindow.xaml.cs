/*
 * Shows a given UIElement in a WPF window. Initialize records the element, loads the window's XAML
 * from a versioned URI and sets the title and optional icon. When Container loads, it is emptied
 * and the element is added as its only child.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using static ObfuscatorRuntime.CommonControlsHooks;

namespace CommonControls.Containers
{
	/// <summary>
	/// Interaction logic for WPFWindow.xaml
	/// </summary>
	public partial class WPFWindow : Window
	{
		private UIElement hostedElement;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WPFWindow(UIElement elem, string title)
		{
			Prepare(this);
			Initialize(elem, title, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WPFWindow(UIElement elem, string title, ImageSource ico)
		{
			Prepare(this);
			Initialize(elem, title, ico);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize(UIElement e, string title, ImageSource ico)
		{
			hostedElement = e;
			// Setting this first makes InitializeComponent skip its own load, so only the
			// LoadComponent call below loads the XAML.
			_contentLoaded = true;
			AssemblyName name = GetType().Assembly.GetName();
			string path = GetType().FullName.Replace(name.Name, null).Replace('.', '/');
			Application.LoadComponent(this, new Uri(string.Format("/{0};v{1};component{2}.xaml", name.Name, name.Version, path), UriKind.Relative));
			InitializeComponent();
			Title = title;
			if (ico != null)
			{
				Icon = ico;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void Container_Loaded(object sender, RoutedEventArgs e)
		{
			Container.Children.Clear();
			Container.Children.Add(hostedElement);
		}
	}
}
