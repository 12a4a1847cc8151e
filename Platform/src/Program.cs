using System.Collections.Generic;
using System.Xml;

namespace Platform
{
    /// <summary>
    /// The parameters one program module stores with a document, keyed by name; reads and writes
    /// itself as a Program element with one Parameter child each.
    /// </summary>
    public class Program : System.Xml.Serialization.IXmlSerializable
    {
        private Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        public Program()
        {
        }

        public Program(string name, string module)
        {
            this.Name = name;
            this.Module = module;
        }

        public string Name { get; set; }

        public string Module { get; set; }

        public Dictionary<string, Parameter> Parameters
        {
            get { return _parameters; }
        }

        public void Add(Parameter parameter)
        {
            _parameters[parameter.Name] = parameter;
        }

        /// <summary>
        /// Gives the typed value of the named parameter.
        /// </summary>
        public bool TryGetValue(string name, out object value)
        {
            Parameter parameter;
            value = _parameters.TryGetValue(name, out parameter) ? parameter.GetValue() : null;
            return parameter != null;
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Consumes the whole Program element, so the reader stands on the node after it.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            this.Name = reader.GetAttribute("Name");
            this.Module = reader.GetAttribute("Module");
            if (reader.IsEmptyElement)
            {
                reader.Read();
            }
            else
            {
                reader.ReadStartElement("Program");
                while (reader.MoveToContent() == XmlNodeType.Element && reader.Name == "Parameter")
                {
                    Parameter parameter = new Parameter();
                    parameter.ReadXml(reader);
                    this.Add(parameter);
                    reader.Skip();
                }
                reader.ReadEndElement();
            }
            reader.MoveToContent();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Program");
            writer.WriteAttributeString("Name", this.Name);
            writer.WriteAttributeString("Module", this.Module);
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.WriteXml(writer);
            }
            writer.WriteEndElement();
        }
    }
}
