/*
 * Reads steel entries from an XML file into Steel objects and keeps them in a list that callers
 * can read or replace. All loading happens in the constructor, so each instance reflects the file
 * as it was at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace SheetPileWallModule.Manufacturers
{
    public class SteelRepository
    {
        #region Fields

        private string path;
        private List<Steel> steels;

        #endregion

        #region Constructor

        public SteelRepository(string path)
        {
            this.path = path;
            this.steels = new List<Steel>();

            // The file path is resolved against the running assembly's folder, not the working
            // directory; if path is rooted, Path.Combine returns it unchanged.
            string directory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            XDocument xdoc = XDocument.Load(Path.Combine(directory, path));

            var steels = from s in xdoc.Root.Elements("STEEL") select s;

            foreach (var temp in steels)
            {
                Steel steel = new Steel();
                // A STEEL element lacking NAME, FY35 or FU35 makes Value throw a
                // NullReferenceException, which ends the whole load.
                steel.Name = temp.Attribute("NAME").Value;

                int fy;
                // TryParse's result is ignored, so text such as "355.5" leaves fy at 0.
                int.TryParse(temp.Attribute("FY35").Value, out fy);
                steel.Fy = fy;

                int fu;
                int.TryParse(temp.Attribute("FU35").Value, out fu);
                steel.Fu = fu;

                // Every entry gets classes 1, 2 and 3, whatever the file says.
                steel.SectionClass.Add(1);
                steel.SectionClass.Add(2);
                steel.SectionClass.Add(3);
                this.steels.Add(steel);
            }
        }
        #endregion

        #region Properties

        public List<Steel> Steels
        {
            get { return steels; }
            set { steels = value; }
        }

        #endregion
    }
}
