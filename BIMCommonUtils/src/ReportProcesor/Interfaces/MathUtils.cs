/*
 * Interfaces for a numbered report table whose data is a list of rows, each a list of LineObject.
 */
using System.Collections.Generic;

namespace BIMCommonUtils.ReportProcesor.Interfaces
{
    public interface ITableLine
    {
        List<List<LineObject>> Lines { get; set; }
    }

    public interface ITableElements
    {
        bool DeleteHeader { get; set; }
        int TableNumber { get; set; }
        ITableLine DataCollection { get; set; }
    }
}
