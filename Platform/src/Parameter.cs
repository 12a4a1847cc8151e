/*
 * Wraps one named, typed value whose content is always kept as a string in Value, with Type saying
 * how to read it. Implicit operators from int, double, string and bool build a Parameter with the
 * matching Type. The operators back to bool, int and double parse Value only when Type matches and
 * otherwise give a fixed fallback. GetValue returns a boxed, typed result by the same Type switch.
 * ReadXml and WriteXml map Name, Value, ListElementName and Type to XML attributes.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Platform
{
    public class Parameter : System.Xml.Serialization.IXmlSerializable
    {
       

        private string _name;
        private string _listElementName;
        /// <summary>
        /// Defaults to String, so a Parameter whose type is never set is returned by GetValue as
        /// its raw Value.
        /// </summary>
        private ParameterType _type = ParameterType.String;
        private string _group;
        private string _value;
        

        //conversion operators-----------
        public static implicit operator Parameter(int parameter)
        {
            Parameter p = new Parameter();
            p.Value = parameter.ToString();
            p.Type = ParameterType.Integer;
            
            return p;
        }

        public static implicit operator Parameter(double parameter)
        {
            Parameter p = new Parameter();
            // Formats with the invariant culture, which GetValue and the double operator read.
            p.Value = parameter.ToString(CultureInfo.InvariantCulture);
            p.Type = ParameterType.Double;

            return p;            
        }

        public static implicit operator Parameter(string parameter)
        {
            Parameter p = new Parameter();
            p.Value = parameter;
            p.Type = ParameterType.String;

            return p;
        }

        public static implicit operator Parameter(bool parameter)
        {
            Parameter p = new Parameter();
            // bool.ToString gives "True" or "False", which bool.TryParse in the bool operator and
            // GetValue reads back, ignoring case.
            p.Value = parameter.ToString();
            p.Type = ParameterType.Boolean;

            return p;
        }


        /// <summary>
        /// Returns false when Type is not Boolean or Value does not parse, so a String parameter
        /// holding "true" still converts to false. A null parameter throws NullReferenceException
        /// because _type is read directly.
        /// </summary>
        public static implicit operator bool(Parameter parameter)
        {
            bool result = false;
            if (parameter._type == ParameterType.Boolean)
            {
                bool.TryParse(parameter.Value, out result);
            }

            return result;
        }

        /// <summary>
        /// -1 marks a type other than Integer, but an Integer parameter whose Value fails to parse
        /// gives 0, because TryParse overwrites result: Value "abc" yields 0, not -1.
        /// </summary>
        public static implicit operator int(Parameter parameter)
        {
            int result = -1;
            if (parameter._type == ParameterType.Integer)
            {
                int.TryParse(parameter.Value, out result);
            }

            return result;
        }

        /// <summary>
        /// Returns Value whatever the type, so a parameter made from the double 2.5 converts to
        /// "2.5".
        /// </summary>
        public static implicit operator string(Parameter parameter)
        {
            return parameter.Value;
        }

        /// <summary>
        /// Gives -1 only when the type is not Double. A failed parse gives 0, and parsing uses the
        /// invariant culture.
        /// </summary>
        public static implicit operator double(Parameter parameter)
        {
            double result = -1;
            if (parameter._type == ParameterType.Double)
            {
                double.TryParse(parameter.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result);
            }

            return result;
        }

        

        /// <summary>
        /// Copies Name, Value, Group and Type; ListElementName is left null in the copy.
        /// </summary>
        public Parameter(Parameter param)
        {
            this.Name = param.Name;
            this.Value = param.Value;
            this.Group = param.Group;
            this.Type = param.Type;
        }

        public Parameter()
        {
        }

        [XmlAttribute]
        public ParameterType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute]
        public string ListElementName
        {
            get { return _listElementName; }
            set { _listElementName = value; }
        }

        [XmlAttribute]
        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        [XmlAttribute]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// String is the first member and so the enum's default value, which ReadXml falls back to.
        /// </summary>
        public enum ParameterType
        {
            String,
            Double,
            Integer,
            Boolean            
        }

        /// <summary>
        /// Returning null is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Nothing is set when the current element has no attributes. Group is never read, and a
        /// missing Name, Value or ListElementName attribute becomes null.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader.HasAttributes)
            {
                this.Name = reader.GetAttribute("Name");
                this.Value = reader.GetAttribute("Value");
                this.ListElementName = reader.GetAttribute("ListElementName");


                ParameterType pType = ParameterType.String;
                // On a missing or unknown Type attribute, Enum.TryParse sets pType to the default,
                // String, so such a parameter reads back as String.
                Enum.TryParse(reader.GetAttribute("Type"), out pType);
                this.Type = pType;
            }
        }

        /// <summary>
        /// Writes a whole Parameter element of its own with attributes. Group is not written, and
        /// ListElementName only when non-empty. Type is written by its enum name, the form that
        /// ReadXml parses.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("Parameter");

            writer.WriteAttributeString("Name", this.Name);
            writer.WriteAttributeString("Value", this.Value);
            if (!String.IsNullOrEmpty(this.ListElementName))
            {
                writer.WriteAttributeString("ListElementName", this.ListElementName);
            }
            writer.WriteAttributeString("Type", this.Type.ToString());

            writer.WriteEndElement();
        }

        /// <summary>
        /// Unlike the conversion operators, this gives 0 for an Integer or Double that does not
        /// parse and false for a Boolean that does not parse, and it boxes the typed result. Any
        /// exception gives null.
        /// </summary>
        public object GetValue()
        {
            try
            {
                switch (this.Type)
                {
                    case ParameterType.String:
                        return this.Value;
                    case ParameterType.Boolean:
                        bool result1 = false;
                        bool.TryParse(this.Value, out result1);
                        return result1;
                    case ParameterType.Integer:
                        int result2 = 0;
                        int.TryParse(this.Value, out result2);
                        return result2;
                    case ParameterType.Double:
                        double result3 = 0.0;
                        // NumberStyles.Number allows thousands separators and a trailing sign but
                        // not exponents, so "1E+20" yields 0 here while the double operator reads
                        // it as 1e20.
                        double.TryParse(this.Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out result3);
                        return result3;
                    default:
                        return this.Value;
                }
            }
            catch 
            {
                return null;
            }
        }
    }
}
