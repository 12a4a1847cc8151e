using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BIMCommonUtils.Converters.Units;

namespace TabModule.View.SideMenu
{
	/// <summary>
	/// Расширение для комбо-бокса , которое позволяет отображать возможные варианты округления в выбираемой в настройках группе величин
	/// </summary>
	public class ComboBoxSetUnitPrecision:ComboBox
	{
		#region Dependency properties
			/// <summary>
			/// Имя группы величин в настройках округления, для которой устанавливается точность
			/// </summary>
			public static readonly DependencyProperty GroupUnitNameProperty =
			  DependencyProperty.Register("GroupUnitName", typeof(string), typeof(ComboBoxSetUnitPrecision), new PropertyMetadata(string.Empty));

			public string GroupUnitName
			{
				get { return (string)GetValue(GroupUnitNameProperty); }
				set { 
					// This check reads AppUnitSettingsNotNull, so AppUnitSettings has to be set
					// before this property. Otherwise the group is looked up in fresh default
					// settings.
					if(!AppUnitSettingsNotNull.Dictionary.ContainsKey(value)){
						throw new Exception("Неверный вызов контрола ComboBoxSetUnitPrecision. Получена неправильная настройка группы: ");
					}
					SetValue(GroupUnitNameProperty, value);
				}
			}

			public static readonly DependencyProperty AppUnitSettingsProperty =
			  DependencyProperty.Register("AppUnitSettings", typeof(RobotUnitSettings), typeof(ComboBoxSetUnitPrecision), new PropertyMetadata(new RobotUnitSettings()));

			public RobotUnitSettings AppUnitSettings
			{
				get { return (RobotUnitSettings)GetValue(AppUnitSettingsProperty); }
				set { SetValue(AppUnitSettingsProperty, value); }
			}
		#endregion

			/// <summary>
			/// Чтобы не вызывать Dictionary с главных Settings всякий раз, когда нужно считать округление, то берем те settings, которые приходят из App, в качестве настроек. Если не присылает, то используем новые настройки по умолчанию
			/// </summary>
			private RobotUnitSettings AppUnitSettingsNotNull
			{
				get
				{
					// With null settings, each call returns a new object, so nothing written
					// through it is kept.
					return AppUnitSettings ?? new RobotUnitSettings();
				}
			}


			/// <summary>
			/// Matched to ItemsSource by position, so the number of decimal places is the same:
			/// item "1.00" at index 2 stores "0.01".
			/// </summary>
			private static readonly List<string> RoundingNameList = new List<string> { "0", "0.1", "0.01", "0.001", "0.0001", "0.00001", "0.000001", "0.0000001" };
			private int CurrentSelectedIndex;
			/// <summary>
			/// Контрол в разметке используется только как комбо-бокс, но работает в каскадной обработке функций ComboBox, Selector, ItemsControl, FrameworkElement
			/// </summary>
			public ComboBoxSetUnitPrecision()
			{
				// Получение списка вариантов округления
				this.ItemsSource = new List<string> { "1", "1.0", "1.00", "1.000", "1.0000", "1.00000", "1.000000", "1.0000000"} ;
				// Установка выделенного значения для справки
				this.Loaded += SelectionToReference;

				// Установка справки в выбранное по умолчанию значение в случае его изменения
				this.SelectionChanged += (e, arg) =>
				{
					var comboBox = e as ComboBoxSetUnitPrecision;
					if (comboBox != null)
					{
						int index = comboBox.SelectedIndex;
						// Setting SelectedIndex on load raises this event with the index just read
						// from the settings. Because it matches CurrentSelectedIndex, that value
						// is not written back. An index of -1 means nothing is selected.
						if (index != -1 && index != this.CurrentSelectedIndex)
						{
							ReferenceToSelection(GroupUnitName, RoundingNameList[index]);
							this.CurrentSelectedIndex = index;
						}
					}
				};
			}

			/// <summary>
			/// Выделяет в выпадающем списке округление, заданное в настройках для выбранной группы величин
			/// </summary>
			private void SelectionToReference(object source, RoutedEventArgs e)
			{
				string strPrecision = GetReferencePrecision(GroupUnitName);
				// A stored value that is not in the list gives -1, which leaves nothing selected.
				this.CurrentSelectedIndex = RoundingNameList.IndexOf(strPrecision);
				this.SelectedIndex = this.CurrentSelectedIndex;
			}

			/// <summary>
			/// Задает в xml выбранное значение точности /Settings/UnitSettings/dictionary/*[@Name='Length']/@Round
			/// </summary>
			/// <param name="unitName"></param>
			/// <param name="newPrecision"></param>
			private void ReferenceToSelection(string unitName, string newPrecision)
			{
				// An unknown group throws KeyNotFoundException. The node must have a Round
				// attribute.
				var localNode = AppUnitSettingsNotNull.Dictionary[unitName];
				localNode.Attribute("Round").Value = newPrecision;
			}

			/// <summary>
			/// Возвращает из xml значение точности /Settings/UnitSettings/dictionary/*[@Name='Length']/@Round
			/// </summary>
			/// <param name="unitName"></param>
			private string GetReferencePrecision(string unitName)
			{
				var localNode = AppUnitSettingsNotNull.Dictionary[unitName];
				return localNode.Attribute("Round").Value;
			}

	}
}
