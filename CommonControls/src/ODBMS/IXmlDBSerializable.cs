using System;
using System.Xml;

namespace CommonControls.ODBMS
{
    /// <summary>
    /// An object that X.DB stores as a node of its XML document.
    /// </summary>
    public interface IXmlDBSerializable
    {
        XmlNode Node { get; set; }

        Guid Identity { get; set; }

        void Save(Boolean persistData);

        void Delete(Boolean deep);
    }
}
