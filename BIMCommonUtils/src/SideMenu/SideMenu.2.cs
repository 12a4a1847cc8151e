using BIMCommonUtils;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace BIMCommonUtils.SideMenu
{
	public class SideMenu : UserControl, IComponentConnector
	{
		private MenuItemClicked _MenuItemClicked;

		internal StackPanel MainControlStack;

		internal System.Windows.Controls.Label MenuTitleLabel;

		private bool _contentLoaded;

		public static event EventHandler MenuEntrySelected;

		public static event EventHandler<SelectedItemEventArgs> ItemSelected;

		public static object CurrentItem
		{
			get;
			private set;
		}

		public string MenuTitle
		{
			get
			{
				return this.MenuTitleLabel.Content as string;
			}
			set
			{
				this.MenuTitleLabel.Content = value;
			}
		}

		public Binding MenuTitleTextBinding
		{
			set
			{
				BindingOperations.SetBinding(this.MenuTitleLabel, ContentControl.ContentProperty, value);
			}
		}

		public MenuItemClicked MenuItemSelected
		{
			get
			{
				return this._MenuItemClicked;
			}
			set
			{
				this._MenuItemClicked = value;
			}
		}

		static SideMenu()
		{
			SideMenu.CurrentItem = null;
		}

		public static void OnMenuEntrySelected(SideMenuElement sender)
		{
			if (SideMenu.MenuEntrySelected == null)
			{
				return;
			}
			SideMenu.MenuEntrySelected(sender, null);
		}

		public static void OnItemSelected(object sender)
		{
			object currentItem = SideMenu.CurrentItem;
			if (sender != null)
			{
				SideMenu.CurrentItem = sender;
			}
			if (SideMenu.ItemSelected != null)
			{
				SideMenu.ItemSelected(sender, new SelectedItemEventArgs(currentItem, sender));
			}
		}

		public static void SelectItem(object itm)
		{
			SideMenu.CurrentItem = itm;
		}

		public SideMenu()
		{
			AssemblyName name = base.GetType().Assembly.GetName();
			this._contentLoaded = true;
			string str = base.GetType().FullName.Replace(name.Name, "").Replace('.', '/');
			Application.LoadComponent(this, new Uri(string.Format("/{2}/{0};component/SideMenu.xaml", name.Name, name.Version, str), UriKind.Relative));
			this.InitializeComponent();
		}

		public void InsertMenuGroup(SideMenuGroup MenuGroup)
		{
			((StackPanel)((ScrollViewer)this.Content).Content).Children.Add(MenuGroup);
		}

		public void ClearMenu()
		{
			List<UIElement> uIElements = new List<UIElement>();
			foreach (UIElement current in ((StackPanel)((ScrollViewer)this.Content).Content).Children)
			{
				if (current == this.MenuTitleLabel.Parent)
				{
					continue;
				}
				uIElements.Add(current);
			}
			using (List<UIElement>.Enumerator enumerator1 = uIElements.GetEnumerator())
			{
				while (enumerator1.MoveNext())
				{
					((StackPanel)((ScrollViewer)this.Content).Content).Children.Remove(enumerator1.Current);
				}
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Application.LoadComponent(this, new Uri("/BIMCommonUtils;component/sidemenu/sidemenu.xaml", UriKind.Relative));
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			int num = connectionId;
			if (num == 1)
			{
				this.MainControlStack = (StackPanel)target;
				return;
			}
			if (num != 2)
			{
				this._contentLoaded = true;
				return;
			}
			else
			{
				this.MenuTitleLabel = (System.Windows.Controls.Label)target;
				return;
			}
		}
	}
}
