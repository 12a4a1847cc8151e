/*
 * Reads the sheet pile catalogue once, in the constructor, into a tree of makers, types and
 * profiles, and then only exposes it for reading. The steel list is read first because each
 * profile takes it, and the user-defined list is filtered from the full one at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace SheetPileWallModule.Manufacturers
{
    /// <summary>
    /// The catalogue: makers, their types and profiles from Data/Manufacturers.xml, each profile
    /// offered in every steel of Data/Steels.xml. Both files lie in the folder of this assembly.
    /// </summary>
    public class ManufacturerRepository
    {
        #region Fields

        private List<Manufacturer> manufacturers;
        private List<Manufacturer> manufacturersUserDefined;

        #endregion

        #region Constructor

        public ManufacturerRepository()
        {
            List<Steel> steels = new SteelRepository(Path.Combine("Data", "Steels.xml")).Steels;

            string directory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // The maker file is located from the executing assembly's location. A missing file or
            // malformed XML throws here.
            XDocument xdoc = XDocument.Load(Path.Combine(directory, "Data", "Manufacturers.xml"));

            this.manufacturers = new List<Manufacturer>();
            foreach (var m in xdoc.Root.Elements("MANUFACTURER"))
            {
                Manufacturer manufacturer = new Manufacturer();
                manufacturer.Name = m.Attribute("NAME").Value;
                // The (bool?) cast gives null when USERDEFINED is absent, so such a maker counts
                // as not user-defined. A missing NAME attribute throws instead.
                manufacturer.IsUserDefined = (bool?)m.Attribute("USERDEFINED") ?? false;

                foreach (var t in m.Elements("TYPE"))
                {
                    Type type = new Type();
                    type.Name = t.Attribute("NAME").Value;

                    // Section moduli are in m3 per metre of wall.
                    foreach (var p in t.Elements("PROFILE"))
                    {
                        Profile profile = new Profile();
                        profile.Type = type;
                        profile.Name = p.Attribute("NAME").Value;
                        // The explicit casts read numbers in XML format, which does not depend on
                        // the current culture. They throw if WEL or WPL is missing.
                        profile.Wel = (double)p.Attribute("WEL");
                        profile.Wpl = (double)p.Attribute("WPL");
                        // Every profile gets the same List instance, so a change to it made
                        // through one profile shows in all of them.
                        profile.Steels = steels;
                        type.Profiles.Add(profile);
                    }
                    manufacturer.Types.Add(type);
                }
                this.manufacturers.Add(manufacturer);
            }
            // This is a snapshot taken once. It holds the same Manufacturer objects, but makers
            // added later to the full list do not appear in it.
            this.manufacturersUserDefined = this.manufacturers.Where(m => m.IsUserDefined).ToList();
        }

        #endregion

        #region Properties

        /// <summary>
        /// All makers, the user-defined ones included.
        /// </summary>
        public List<Manufacturer> Manufacturers
        {
            get { return manufacturers; }
        }

        public List<Manufacturer> ManufacturersUserDefined
        {
            get { return manufacturersUserDefined; }
        }

        #endregion
    }
}
