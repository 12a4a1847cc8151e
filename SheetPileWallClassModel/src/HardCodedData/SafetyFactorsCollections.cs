/*
 * Builds three fixed tables of float factors, each row keyed by a symbol string, and exposes them
 * as observable collections. InitElementsCollections fills the static arrays, and the static
 * collection properties wrap them. The method must therefore run before any property is read. All
 * of this state is static and shared by every instance.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace SheetPileWallClassModel.HardCodedData
{
	public class SafetyFactorsCollections
	{
		/// <summary>
		/// These fields are static and null until InitElementsCollections runs; all instances share
		/// and overwrite the same three arrays.
		/// </summary>
		public static TwoValuesElement[] InfluenceTable;

		public static TwoValuesElement[] SoilParameterTable;

		public static FourValuesElement[] ResistanceTable;

		/// <summary>
		/// Each call allocates fresh arrays and element objects and replaces the previous ones, so
		/// collections obtained earlier keep the old rows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitElementsCollections()
		{
			TwoValuesElement[] influenceTable = new TwoValuesElement[4];
			influenceTable[0] = new TwoValuesElement
			{
				Symbol = "0",
				ValueA = 1.35f,
				ValueB = 1f
			};
			influenceTable[1] = new TwoValuesElement
			{
				Symbol = "18",
				ValueA = 1f,
				ValueB = 1f
			};
			influenceTable[2] = new TwoValuesElement
			{
				Symbol = "36",
				ValueA = 1.5f,
				ValueB = 1.3f
			};
			influenceTable[3] = new TwoValuesElement
			{
				Symbol = "54",
				ValueA = 0f,
				ValueB = 0f
			};
			InfluenceTable = influenceTable;

			TwoValuesElement[] soilParameterTable = new TwoValuesElement[3];
			soilParameterTable[0] = new TwoValuesElement
			{
				Symbol = "72",
				ValueA = 1f,
				ValueB = 1.25f
			};
			soilParameterTable[1] = new TwoValuesElement
			{
				Symbol = "100",
				ValueA = 1f,
				ValueB = 1.25f
			};
			soilParameterTable[2] = new TwoValuesElement
			{
				Symbol = "124",
				ValueA = 1f,
				ValueB = 1f
			};
			SoilParameterTable = soilParameterTable;

			FourValuesElement[] resistanceTable = new FourValuesElement[4];
			resistanceTable[0] = new FourValuesElement
			{
				Symbol = "148",
				ValueA = 1f,
				ValueB = 1.4f,
				ValueC = 1f,
				ValueD = 1f
			};
			resistanceTable[1] = new FourValuesElement
			{
				Symbol = "166",
				ValueA = 1f,
				ValueB = 1.1f,
				ValueC = 1f,
				ValueD = 1f
			};
			resistanceTable[2] = new FourValuesElement
			{
				Symbol = "184",
				ValueA = 1f,
				ValueB = 1.4f,
				ValueC = 1f,
				ValueD = 1f
			};
			resistanceTable[3] = new FourValuesElement
			{
				Symbol = "202",
				ValueA = 1.1f,
				ValueB = 1.1f,
				ValueC = 1f,
				ValueD = 1.1f
			};
			ResistanceTable = resistanceTable;
		}

		public static ObservableCollection<TwoValuesElement> InfluenceColl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Each read creates a new collection that copies the array's element references.
				// Changing an element's values therefore changes the table row, but adding or
				// removing items leaves the array untouched. If the table is still null, the
				// constructor throws ArgumentNullException.
				return new ObservableCollection<TwoValuesElement>(InfluenceTable);
			}
		}

		public static ObservableCollection<TwoValuesElement> SoilParameterColl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return new ObservableCollection<TwoValuesElement>(SoilParameterTable);
			}
		}

		public static ObservableCollection<FourValuesElement> ResistanceColl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return new ObservableCollection<FourValuesElement>(ResistanceTable);
			}
		}
	}
}
