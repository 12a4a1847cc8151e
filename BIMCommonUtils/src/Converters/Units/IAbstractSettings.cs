/*
 * Declares a read-only map from property names to XML elements.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace BIMCommonUtils.Converters.Units
{
    public interface IAbstractSettings
    {
        Dictionary<string, XElement> ListOfProperties { get; }
    }
}
