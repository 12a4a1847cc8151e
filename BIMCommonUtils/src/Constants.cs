using System.Runtime.CompilerServices;

namespace BIMCommonUtils
{
    /// <summary>
    /// Containing all of the constants that will be used in the program.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Constants()
        {}
        
        /// <summary>
        /// Defines XML namespace of WPF.
        /// </summary>
        public const string DefaultXmlNamespace = "http://www.designsuite.example/Expert/2011/presentation";

        /// <summary>
        /// Defines XML namespace of "common" xmls.
        /// </summary>
        public const string CommonXmlNamespace = "http://www.designsuite.example/Expert/2011";

        /// <summary>
        /// A constant used to compare doubles in some of calculations, calculation of middle axis for example.
        /// </summary>
        public static double _deltaInDoubleComparsion = 0.001;
        /// <summary>
        /// Tighter tolerance than the 0.001 above (100 times smaller), for comparisons that need
        /// near full double precision. Both fields are public and not readonly, so any caller can
        /// change them and every later comparison in the program is affected.
        /// </summary>
        public static double _doublePrecissionDeltaInDoubleComparsion = 0.00001;
        /// <summary>
        /// Read-only view of the tolerance; values whose difference is under 0.001 count as equal,
        /// e.g. 2.0004 and 2.0.
        /// </summary>
        public static double DeltaInDoubleComparsion 
        { 
            get
            {
                return _deltaInDoubleComparsion;
            }
        }
        public static double DoublePrecissionDeltaInDoubleComparsion
        {
            get
            {
                return _doublePrecissionDeltaInDoubleComparsion;
            }
        }
    }
}
