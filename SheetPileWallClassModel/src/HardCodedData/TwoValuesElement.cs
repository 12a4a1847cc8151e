/*
 * Holds one row of a two-value lookup table: a text symbol plus two floats, stored through plain
 * get/set properties without validation. SafetyFactorsCollections fills its influence and soil
 * parameter tables with these rows.
 */
using System.Runtime.CompilerServices;

namespace SheetPileWallClassModel.HardCodedData
{
	public class TwoValuesElement
	{
		private string _symbol;

		private float _valueA;

		private float _valueB;

		public string Symbol
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _symbol;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_symbol = value;
			}
		}

		public float ValueA
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _valueA;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_valueA = value;
			}
		}

		public float ValueB
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _valueB;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_valueB = value;
			}
		}
	}
}
