/*
 * Profile is a plain data holder for one section: a name, a type, the values Wel and Wpl, and the
 * steels it may be made of. It has no logic beyond creating its list.
 */
using System;
using System.Collections.Generic;

namespace SheetPileWallModule.Manufacturers
{
    public class Profile
    {
        #region Fields

        /// <summary>
        /// The type (series) the profile belongs to.
        /// </summary>
        private Type type;
        private string name;
        private double wel;
        private double wpl;

        private List<Steel> steels;
        #endregion

        #region Constructor

        public Profile()
        {
            // Creating the list here means Steels is not null on a new instance, so callers can
            // add to it at once; the setter can still replace it, even with null.
            this.steels = new List<Steel>();
        }

        #endregion

        #region Properties

        public Type Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public double Wel
        {
            get { return wel; }
            set { wel = value; }
        }

        public double Wpl
        {
            get { return wpl; }
            set { wpl = value; }
        }

        /// <summary>
        /// The getter hands out the live list, so changes a caller makes show up in this profile.
        /// </summary>
        public List<Steel> Steels
        {
            get { return steels; }
            set { steels = value; }
        }

        #endregion
    }
}
