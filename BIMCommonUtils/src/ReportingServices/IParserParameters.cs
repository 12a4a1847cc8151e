/*
 * Declares a string-keyed indexer for reading and writing string parameter values.
 */
namespace BIMCommonUtils.ReportingServices
{
    public interface IParserParameters
    {
        string this[string key] { get; set; }
    }
}
