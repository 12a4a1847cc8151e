/*
 * Holds one row of a lookup table: a text symbol plus four float values. Each is kept in a private
 * field behind a plain get/set property with no checks, so any value, including null or a negative
 * number, is stored as given.
 */
using System.Runtime.CompilerServices;

namespace SheetPileWallClassModel.HardCodedData
{
	/// <summary>
	/// SafetyFactorsCollections builds these rows with object initializers that set the symbol and
	/// all four values.
	/// </summary>
	public class FourValuesElement
	{
		private string _symbol;

		private float _valueA;

		private float _valueB;

		private float _valueC;

		private float _valueD;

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

		public float ValueC
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _valueC;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_valueC = value;
			}
		}

		public float ValueD
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _valueD;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_valueD = value;
			}
		}
	}
}
