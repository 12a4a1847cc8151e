/*
 * Copies a list item by item through each item's Clone, keeping the order and returning null for a
 * null list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SheetPileWallClassModel.Helpers
{
	public static class GenHelper<T> where T : ICloneable<T>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<T0> ListCloneHelper<T0>(List<T0> list) where T0 : ICloneable<T0>
		{
			return (list != null) ? list.Select((T0 item) => item.Clone()).ToList() : null;
		}
	}
}
