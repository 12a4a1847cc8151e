using System.Collections.Generic;

namespace SheetPileWallModule.Manufacturers
{
    /// <summary>
    /// A sheet pile maker with its types of profile. A user-defined maker stands for profiles whose
    /// Wel and Wpl the user enters.
    /// </summary>
    public class Manufacturer
    {
        #region Fields

        private string name;
        private bool isUserDefined;
        private List<Type> types;

        #endregion

        #region Constructor

        public Manufacturer()
        {
            this.types = new List<Type>();
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public bool IsUserDefined
        {
            get { return isUserDefined; }
            set { isUserDefined = value; }
        }

        public List<Type> Types
        {
            get { return types; }
            set { types = value; }
        }

        #endregion
    }
}
