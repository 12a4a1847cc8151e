using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace CommonControls.ODBMS
{
    /// <summary>
    /// Base class for a X.DB managed class.  This class is the most basic class you can
    /// define, possesing only an XmlNode and an Identity property, which is the GUID
    /// that is infrastructural to X.DB.
    /// </summary>
    [Serializable]
    public class XmlDBBase : IXmlDBSerializable
    {
        /// <summary>
        /// The node is excluded from binary serialization, so a deserialized copy has a null Node
        /// until it is assigned again.
        /// </summary>
        [NonSerialized]
        private XmlNode node;
        /// <summary>
        /// The identity is serialized with the object and is what ties a stored record back to this
        /// instance.
        /// </summary>
        private Guid identity;
        
        /// <summary>
        /// Creates a new instance, with a unique identity.
        /// </summary>
        public XmlDBBase()
        {
            // Every new instance gets a fresh GUID, so two objects built separately never share an
            // identity unless Identity is set explicitly.
            identity = Guid.NewGuid();
        }

        /// <summary>
        /// Deletes this class.
        /// </summary>
        public void Delete()
        {
            // The parameterless form is a shallow delete, leaving nested objects in the store.
            Delete( false );
        }

        /// <summary>
        /// Deletes this class.
        /// </summary>
        /// <param name="deep">If the nested classes should be deleted, please specify True.</param>
        public void Delete(Boolean deep)
        {
            XmlDBState.Delete(this, deep);
        }

        /// <summary>
        /// Persists this object to the database.
        /// </summary>
        public void Save()
        {
            // The parameterless form writes through to the back-end store immediately.
            Save( true );
        }

        /// <summary>
        /// Persists this object to the database.
        /// </summary>
        /// <param name="persistData">If you want to immediately write the data to the back-end
        /// store, you can specify this boolean.</param>
        public void Save(Boolean persistData)
        {
            XmlDBState.SaveObject(this, persistData);
        }

        /// <summary>
        /// Searches the entire datastore for a specific type, with the provided criteria and query
        /// function.
        /// </summary>
        /// <typeparam name="DynamicType">The object type that should be searched for</typeparam>
        /// <param name="searchFunction">A delegate that will specify the predicate to filter results
        /// on.  You may not want to use this if you can specify "query" (an XPath 1.x search on the data-
        /// store), as it is far more efficient to query the XmlDB through an XPath.</param>
        /// <returns>A collection of objects matching the query.</returns>
        public static List<DynamicType> Search<DynamicType>(Predicate<DynamicType> searchFunction) where DynamicType : IXmlDBSerializable
        {
            return XmlDBState.Search<DynamicType>( searchFunction );
        }

        /// <summary>
        /// Searches the entire datastore for a specific type, with the provided criteria and query
        /// function.
        /// </summary>
        /// <typeparam name="DynamicType">The object type that should be searched for</typeparam>
        /// <param name="query">An XPath 1.x search on the datastore.</param>
        /// <returns>A collection of objects matching the query.</returns>
        public static List<DynamicType> Search<DynamicType>(String query) where DynamicType : IXmlDBSerializable
        {
            return XmlDBState.Search<DynamicType>(query);
        }

        /// <summary>
        /// Returns a single object based on the search criteria.
        /// </summary>
        /// <typeparam name="DynamicType">The object type that should be searched for</typeparam>
        /// <param name="searchFunction">A delegate that will specify the predicate to filter results
        /// on.  You may not want to use this if you can specify "query" (an XPath 1.x search on the data-
        /// store), as it is far more efficient to query the XmlDB through an XPath.</param>
        /// <returns>The object matching the query.</returns>
        public static DynamicType GetSingle<DynamicType>(Predicate<DynamicType> searchFunction) where DynamicType : IXmlDBSerializable
        {
            // The predicate is run over every stored object of this type, so the whole list is
            // built even though only the first match is used.
            List<DynamicType> returnMatches = XmlDBState.Search<DynamicType>(searchFunction);
            
            // When several objects match, the first one in the list returned by the search is
            // used.
            if (returnMatches.Count > 0)
            {
                return returnMatches[0];
            }

            // No match returns the default value, which is null for reference types, so callers
            // must check before use.
            return default(DynamicType);
        }

        /// <summary>
        /// The identity of the object.  This is a GUID - a unique identifier.
        /// </summary>
        public Guid Identity
        {
            get
            {
                return identity;
            }
            // Setting the identity is what lets a loaded object take the identity it was stored
            // with, and two objects given the same GUID are no longer distinguishable by it.
            set
            {
                identity = value;
            }
        }

        /// <summary>
        /// The XmlNode that is the current versioned object.  Note that future versions will obscure this.
        /// </summary>
        [XmlIgnore()]
        public XmlNode Node
        {
            get
            {
                return node;
            }
            // The node is attached to the object as-is, and it is excluded from XML serialization.
            set
            {
                node = value;
            }
        }
    }
}
