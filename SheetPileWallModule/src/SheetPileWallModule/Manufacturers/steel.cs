/*
 * Steel holds one entry's name, the integer values Fy and Fu, and a list of section classes;
 * SteelRepository fills these from XML.
 */
using System.Collections.Generic;

namespace SheetPileWallModule.Manufacturers
{
    public class Steel
    {
        #region Fields

        private string name;
        private int fy;
        private int fu;
        private List<int> sectionClasses;

        #endregion

        #region Constructor

        public Steel()
        {
            // Starting with an empty list lets SteelRepository call SectionClass.Add right after
            // construction.
            this.sectionClasses = new List<int>();
        }
        #endregion

        #region Properties

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Fy
        {
            get { return fy; }
            set { fy = value; }
        }

        public int Fu
        {
            get { return fu; }
            set { fu = value; }
        }

        /// <summary>
        /// Exposes the sectionClasses field under a singular name; the getter returns that same
        /// list, not a copy.
        /// </summary>
        public List<int> SectionClass
        {
            get { return sectionClasses; }
            set { sectionClasses = value; }
        }

        #endregion
    }
}
