/*
 * Groups one maker's profiles under a name. The list starts empty so the repository can add to it
 * directly, and the repository sets each added profile's Type back to this object.
 */
using System.Collections.Generic;

namespace SheetPileWallModule.Manufacturers
{
    /// <summary>
    /// A type (series) of profiles of one maker.
    /// </summary>
    public class Type
    {
        #region Fields

        private string name;
        private List<Profile> profiles;

        #endregion

        #region Constructor

        public Type()
        {
            this.profiles = new List<Profile>();
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public List<Profile> Profiles
        {
            get { return profiles; }
            // Replacing the list does not change the Type reference of any profile in it.
            set { profiles = value; }
        }

        #endregion
    }
}
