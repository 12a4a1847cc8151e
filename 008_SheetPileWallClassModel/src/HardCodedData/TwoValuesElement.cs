using System.Runtime.CompilerServices;

namespace SheetPileWallClassModel.HardCodedData
{
	/// <summary>
	/// One row of a factor table: a symbol with a value for each of two columns.
	/// </summary>
	public class TwoValuesElement
	{
		private string string_0;

		private float float_0;

		private float float_1;

		/// <summary>
		/// Symbol is a plain string with no check for null or duplicates across rows.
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
	}
}
