/*
 * Keeps one in-memory XML database in static state shared by every subclass and caller: a document
 * whose root element is named Database, holding one child section per CLR type name, with one
 * serialized object per child of that section. OpenDatabase or OpenDatabaseXml must run first to
 * set up MainNode, which every save, delete and search goes through. SaveObject and Delete use
 * reflection to walk nested IXmlDBSerializable properties and lists. Search turns the matching XML
 * nodes back into objects with XmlSerializer and stores on each object the node it came from, so a
 * later save or delete can find and remove it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using System.Collections;

namespace CommonControls.ODBMS
{
    public abstract partial class XmlDBState
    {
        private const string _MainNodeName = "Database";

        private static XmlDocument _Database;
        private static XmlNode _MainNode;
        private static string _DatabaseFilePath;
        #region Static Methods
        /// <summary>
        /// Example: for a path that doesn't exist yet, the document is cleared, a new Database
        /// element is created and appended as root, and nothing is written to disk until a save or
        /// delete.
        /// </summary>
        public static void OpenDatabase(String path)
        {
            _DatabaseFilePath = path;
            if (File.Exists(path))
                Database.Load(path);
            else
                Database.RemoveAll();
            if (Database.ChildNodes.Count > 0)
                MainNode = Database.SelectSingleNode(_MainNodeName);
            else
                MainNode = Database.CreateElement(_MainNodeName);
            if (Database.SelectSingleNode(_MainNodeName) == null)
                Database.AppendChild(MainNode);
        }

        /// <summary>
        /// The section is looked up by the full type name, so each type has its own section.
        /// Exceptions are ignored, so a missing section (a null _XMLNode) or a node that is not a
        /// child of it leaves the document unchanged. The returned section may be null, and
        /// SaveObject then creates it.
        /// </summary>
        public static XmlNode RemoveCurrentObject(string typeString, IXmlDBSerializable data)
        {
            XmlNode _XMLNode = MainNode.SelectSingleNode(typeString);
            if (data.Node != null)
            {
                try
                {
                    _XMLNode.RemoveChild(data.Node);
                }
                catch (Exception) { }
            }
            return _XMLNode;
        }

        /// <summary>
        /// Path becomes null, so later saves and deletes change only the in-memory document.
        /// Malformed XML resets it to a single empty Database root.
        /// </summary>
        public static void OpenDatabaseXml(String xmlContent)
        {
            _DatabaseFilePath = null;
            try
            {
                Database.LoadXml(xmlContent);
            }
            catch (XmlException)
            {
                Database.RemoveAll();
                XmlElement _MainNode = Database.CreateElement(_MainNodeName);
                Database.AppendChild(_MainNode);
            }
            if (Database.ChildNodes.Count > 0)
                MainNode = Database.SelectSingleNode(_MainNodeName);
            else
                MainNode = Database.CreateElement(_MainNodeName);
            if (Database.SelectSingleNode(_MainNodeName) == null)
                Database.AppendChild(MainNode);
        }

        #region Delete methods
        /// <summary>
        /// With deep set, each property holding an IXmlDBSerializable is deleted first. A list is
        /// handled only when its first element is IXmlDBSerializable, and then each element is
        /// cast. The object's own node is removed after that, and the file is rewritten whenever
        /// Path is set.
        /// </summary>
        public static void Delete(IXmlDBSerializable data, bool deep)
        {
            if (deep)
            {
                PropertyInfo[] properties = data.GetType().GetProperties();
                for (int i = 0; i < properties.Length; i++)
                {
                    PropertyInfo property = properties[i];
                    object value = property.GetValue(data, null);
                    if (value is IXmlDBSerializable)
                        Delete((IXmlDBSerializable)value, true);
                    else if (value is ICollection)
                    {
                        IList _Values = value as IList;
                        if (_Values != null && _Values.Count > 0 && _Values[0] is IXmlDBSerializable)
                        {
                            foreach (object _Value in _Values)
                            {
                                Delete((IXmlDBSerializable)_Value, true);
                            }
                        }
                    }
                }
            }
            RemoveCurrentObject(data.GetType().ToString(), data);
            if (Path != null)
            {
                Database.Save(Path);
            }
        }
        #endregion
        #region Save methods
        /// <summary>
        /// The object's old node is removed first, so saving it again replaces it instead of adding
        /// a copy. Nested serializable properties and lists are saved through their own Save, using
        /// the same list rule as Delete.
        /// </summary>
        public static void SaveObject(IXmlDBSerializable data, bool persistData)
        {
            System.Type type = data.GetType();
            string xmlSection = type.ToString();
            XmlNode _XmlNode = RemoveCurrentObject(xmlSection, data);
            PropertyInfo[] properties = type.GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo pi = properties[i];
                object value = pi.GetValue(data, null);
                if (value is IXmlDBSerializable)
                {
                    ((IXmlDBSerializable)value).Save(persistData);
                    continue;
                }
                if (value is System.Collections.ICollection)
                {
                    IList _Values = value as System.Collections.IList;
                    if (_Values != null && _Values.Count > 0 && _Values[0] is IXmlDBSerializable)
                    {
                        foreach (object obj in _Values)
                        {
                            ((IXmlDBSerializable)obj).Save(persistData);
                        }
                    }
                }
            }
            if (_XmlNode == null)
            {
                _XmlNode = Database.CreateElement(xmlSection);
                MainNode.AppendChild(_XmlNode);
            }
            XmlSerializer _XmlSerializer = new XmlSerializer(type);
            StringWriter _StringWriter = new StringWriter();
            // The serialized text goes through a temporary document and is then imported, because
            // nodes from another XmlDocument can't be appended directly.
            XmlDocument _Document = new XmlDocument();
            _XmlSerializer.Serialize(_StringWriter, data);
            _Document.InnerXml = _StringWriter.ToString();
            if (_Document.ChildNodes.Count > 0)
            {
                // Child 0 is the XML declaration that XmlSerializer writes to a StringWriter, so
                // child 1 is the object's element. The imported node is kept in data.Node for the
                // next save or delete.
                data.Node = Database.ImportNode(_Document.ChildNodes[1], true);
                _XmlNode.AppendChild(data.Node);
            }
            // Writing to disk needs both persistData and a file path, which OpenDatabaseXml
            // doesn't set.
            if (persistData && Path != null)
            {
                Database.Save(Path);
            }
        }
        #endregion

        #region Search
        /// <summary>
        /// Every node of the type is selected with a query formatted from the type's full name and
        /// short name. All of them are deserialized, and the predicate then filters the objects in
        /// memory.
        /// </summary>
        public static List<DynamicType> Search<DynamicType>(Predicate<DynamicType> searchFunction) where DynamicType : IXmlDBSerializable
        {
            System.Type _SelectedType = typeof(DynamicType);
        	XmlNodeList _Header = Database.SelectNodes(string.Format(HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._G2zOUb9Jw0tBEGlthuR0 + HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._Lu3tTFa5X2G1N5rPMlrK + HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._QPIgVHEL6fqec6kabN6n + HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._ut0mLxXhKv4rZxdNXC6e + HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._pL61vZkErwGTYEVwC0Je, _SelectedType.FullName, _SelectedType.Name));
            List<DynamicType> _LData = _ExtractData<DynamicType>(_Header);
            return _LData.FindAll(searchFunction);
        }

        /// <summary>
        /// The caller's query is placed in an XPath expression between parts built from the type's
        /// full and short names. Any failure to evaluate or deserialize is rethrown wrapped, with
        /// the original as the inner exception.
        /// </summary>
        public static List<DynamicType> Search<DynamicType>(String query) where DynamicType : IXmlDBSerializable
        {
            System.Type _SelectedType = typeof(DynamicType);
            List<DynamicType> _LData = new List<DynamicType>();
            query = query.Replace(HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._hCXsNH85ulPLlIBRi8EU, HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._N9zYhxVO7XmDl1dLJM53);
            string _Qs = HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._runyGElgmLRUVdCc3WBT + _SelectedType.FullName + HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._myNwihI12zOL1CaCoekR + _SelectedType.Name + HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._x4UsOxsnDY36aHAWS9Wq + query + HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._23UaNrl2RoUjhc2uhgsK;
            try{
                XmlNodeList _Root = Database.SelectNodes(_Qs);
                if (_Root != null)
                {
                    _LData = _ExtractData<DynamicType>(_Root);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC._boPRM37nnOUFmZBGDyt8, ex);
            }
            return _LData;
        }

        /// <summary>
        /// One serializer is built for the type and reused for every node. The cast through object
        /// is needed because DynamicType has no constraint here. Setting Node ties each result to
        /// its source node.
        /// </summary>
        private static List<DynamicType> _ExtractData<DynamicType>(XmlNodeList body)
        {
            XmlSerializer _XmlSerializer = new XmlSerializer(typeof(DynamicType));
            List<DynamicType> _LData = new List<DynamicType>();
        	foreach(XmlNode _Node in body)
            {
                StringReader _SReader = new StringReader(_Node.OuterXml);
                DynamicType _TData = (DynamicType)_XmlSerializer.Deserialize(_SReader);
                ((IXmlDBSerializable)(object)_TData).Node = _Node;
                _LData.Add(_TData);
            }
            return _LData;
        }
        #endregion
        #endregion
        #region Static Properties
        /// <summary>
        /// A settable shared document, so replacing it affects every user of this class.
        /// </summary>
        public static XmlDocument Database
        {
            get { return XmlDBState._Database; }
            set { XmlDBState._Database = value; }
        }

        public static XmlNode MainNode
        {
            get { return XmlDBState._MainNode; }
            set { XmlDBState._MainNode = value; }
        }

        public static String Path
        {
            get { return _DatabaseFilePath; }
        }
        #endregion

        /// <summary>
        /// Each new instance is passed to _AddToPool.
        /// </summary>
        protected XmlDBState()
        {
            _AddToPool(this);
        }

        /// <summary>
        /// Database is never null, even before a database has been opened.
        /// </summary>
        static XmlDBState()
        {
            _Database = new XmlDocument();
        }
    }
}
