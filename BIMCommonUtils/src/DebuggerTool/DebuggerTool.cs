/*
 * Builds an in-memory XML tree of nested named sections and parameter elements and writes it to a
 * file. The constructor creates the XML declaration and the single root element. CreateNewSection
 * registers each section by name in a dictionary so that later sections and parameters can find
 * their parent. Each parameter save appends one element and then rewrites the whole file, while
 * creating a section alone writes nothing. A section must be created before parameters or child
 * sections can be placed in it.
 */
using System.Collections.Generic;
using System.Xml;

namespace BIMCommonUtils.DebuggerTool
{
    public class DebuggerTool
    {
        /// <summary>
        /// Stored only as text via ToString in attributes; nothing in this class acts on the chosen
        /// value.
        /// </summary>
        public enum DescendantComparsionMethod { none, count, full, custom }

        private XmlDocument doc;
        private XmlElement root;
        /// <summary>
        /// Holds the section most recently built by CreateNewSection.
        /// </summary>
        private XmlElement branch;
        private string fileName;

        /// <summary>
        /// Maps a section name to its element; every parent lookup goes through this map.
        /// </summary>
        private Dictionary<string, XmlElement> children;

        public DebuggerTool(string fileName)
        {
            doc = new XmlDocument();

            XmlNode docNode;
            docNode = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            // The declaration is appended before root, since it must come first in the document,
            // which takes only one root element.
            doc.AppendChild(docNode);

            this.fileName = fileName;

            root = (XmlElement)doc.CreateElement("", OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4242), "");

            children = new Dictionary<string, XmlElement>();
            doc.AppendChild(root);
        }


        public void CreateNewSection(string sectionName, string parentSection, string internalId, DescendantComparsionMethod compareDescendants)
        {

            branch = (XmlElement)doc.CreateElement("", sectionName, "");
            var comparsionAttr = doc.CreateAttribute(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4256));
            comparsionAttr.Value = internalId;
            branch.Attributes.Append(comparsionAttr);

            comparsionAttr = doc.CreateAttribute(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4280));
            comparsionAttr.Value = compareDescendants.ToString();
            branch.Attributes.Append(comparsionAttr);

            // An empty or unregistered parent name falls back to the root, so a section whose
            // parent "Walls" was never created lands at the top level.
            if (parentSection != string.Empty && children.ContainsKey(parentSection))
            {
                children[parentSection].AppendChild(branch);
            }
            else
            {
                root.AppendChild(branch);
            }

            // A section name that is already registered then refers to the newest section.
            children[sectionName] = branch;
        }

        public void SaveParameterToRoot(string parameterName, string parameterValue, string internalId, DescendantComparsionMethod compareDescendants)
        {
            // The empty section name together with isRoot true sends the element straight to root.
            SaveParameterToSection(string.Empty, parameterName, parameterValue, true, internalId, compareDescendants);
        }

        public void SaveParameterToSection(string sectionName, string parameterName, string parameterValue, string internalId, DescendantComparsionMethod compareDescendants)
        {
            SaveParameterToSection(sectionName, parameterName, parameterValue, false, internalId, compareDescendants);
        }

        private void SaveParameterToSection(string sectionName, string parameterName, string parameterValue, bool isRoot, string internalId, DescendantComparsionMethod compareDescendants)
        {
            XmlNode parent;

            XmlElement element = (XmlElement)doc.CreateElement("", OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4320), "");
            var nameAttr = doc.CreateAttribute(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4342));
            nameAttr.Value = parameterName;
            element.Attributes.Append(nameAttr);

            var valueAttr = doc.CreateAttribute(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4354));
            valueAttr.Value = parameterValue;
            element.Attributes.Append(valueAttr);

            var internalIdAttr = doc.CreateAttribute(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4368));
            internalIdAttr.Value = internalId;
            element.Attributes.Append(internalIdAttr);

            var compareDescendantsAttr = doc.CreateAttribute(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4392));
            compareDescendantsAttr.Value = compareDescendants.ToString();
            element.Attributes.Append(compareDescendantsAttr);

            // An unregistered section name also falls back to root instead of failing.
            if (isRoot || !children.ContainsKey(sectionName))
            {
                parent = root;
            }
            else
            {
                parent = children[sectionName];
            }

            parent.AppendChild(element);

            // The file is rewritten in full on every call, so it always holds every element added
            // so far.
            doc.Save(fileName);
        }

    }
}
