/*
 * An ArgumentException that carries a LogItem, readable through the Item property.
 */
using System;
using System.Runtime.CompilerServices;

namespace BIMCommonUtils.Logger
{
	public class CalculationArgumentException : ArgumentException
	{
		public LogItem Item
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.logItem;
			}
		}

		private LogItem logItem;
	}
}
