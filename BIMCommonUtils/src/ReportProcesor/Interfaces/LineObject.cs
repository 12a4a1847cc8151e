/*
 * Pairs a cell's content object with how many columns it spans.
 */
using System.Windows;

namespace BIMCommonUtils.ReportProcesor.Interfaces
{

    public class LineObject
    {
        public int ColumnSpan { get; set; }
        public object CellElement { get; set; }
    }
}
