using System.Runtime.CompilerServices;

namespace SheetPileWallClassModel.HardCodedData
{
	/// <summary>
	/// One row of the resistance table: a symbol with four column values.
	/// </summary>
	public class FourValuesElement
	{
		private string string_0;

		private float float_0;

		private float float_1;

		private float float_2;

		private float float_3;

		/// <summary>
		/// Symbol is not validated; rows are told apart only by their position in the table.
		/// </summary>
		public string Symbol
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return string_0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				string_0 = value;
			}
		}

		/// <summary>
		/// Values A to D are stored as given, with no range check, so zero or negative factors are
		/// accepted.
		/// </summary>
		public float ValueA
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return float_0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				float_0 = value;
			}
		}

		public float ValueB
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return float_1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				float_1 = value;
			}
		}

		public float ValueC
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return float_2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				float_2 = value;
			}
		}

		public float ValueD
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return float_3;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				float_3 = value;
			}
		}
	}
}
