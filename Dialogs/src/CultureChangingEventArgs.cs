using System;
using System.Runtime.CompilerServices;

namespace Dialogs
{
    public partial class CultureChangingEventArgs : EventArgs
    {
        #region Fields

        private System.Globalization.CultureInfo m_PreviousCulture;
        private System.Globalization.CultureInfo m_NextCulture;
        private CultureType m_CultureType;
        /// <summary>
        /// Left false unless Init sets it, so a change proceeds unless a handler sets SkipChanges.
        /// </summary>
        private bool m_SkipChanges;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the culture info instance of the previous culture.
        /// </summary>
        public System.Globalization.CultureInfo PreviousCulture
        {
          [MethodImpl(MethodImplOptions.NoInlining)]
          get { return m_PreviousCulture; }
        }

        /// <summary>
        /// Gets the culture info instance of the new culture.
        /// </summary>
        public System.Globalization.CultureInfo NextCulture
        {
          [MethodImpl(MethodImplOptions.NoInlining)]
          get { return m_NextCulture; }
        }

        /// <summary>
        /// Gets the culture type of a culture changing.
        /// </summary>
        public CultureType CultureType
        {
          [MethodImpl(MethodImplOptions.NoInlining)]
          get { return m_CultureType; }
        }

        /// <summary>
        /// Gets or sets the flag being true, if the culture changes shall be stopped.
        /// </summary>
        public bool SkipChanges
        {
          [MethodImpl(MethodImplOptions.NoInlining)]
          get { return m_SkipChanges; }
          [MethodImpl(MethodImplOptions.NoInlining)]
          set
          {
            // Any handler can set or clear this flag, so with several handlers the last writer
            // wins.
            m_SkipChanges = value;
          }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CultureChangingEventArgs"/> class.
        /// </summary>
        /// <param name="previousCulture">The previous culture.</param>
        /// <param name="nextCulture">The next culture.</param>
        /// <param name="cultureType">The culture type.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CultureChangingEventArgs(System.Globalization.CultureInfo previousCulture,
            System.Globalization.CultureInfo nextCulture, CultureType cultureType)
        {
            // Init is called before the fields are assigned, so any values it sets for these three
            // fields are overwritten by the constructor arguments.
            Init();
            // The cultures are stored as passed, without null checks, so handlers should allow for
            // a null previous or next culture.
            m_NextCulture = nextCulture;
            m_PreviousCulture = previousCulture;
            m_CultureType = cultureType;
        }

        #endregion
    }
}
