/*
 * Holds fixed lower and upper limits for input parameters as static properties, which the static
 * constructor sets once, the first time the class is used. Each parameter has a Min and Max pair.
 * Most pairs are doubles, while MMin, MMax, NMin and NMax are integers.
 */
namespace GeoCommonUtils
{
    public class ValuesRanges
    {
        static ValuesRanges()
        {

            DMin = 0.01;
            DMax = 100000;

            BMin = 0.01;
            BMax = 100000;

            // PileLength and R start at zero, so zero itself is allowed as a lower limit, unlike
            // the 0.01 and 0.1 lower limits used for D, B and the span and depth pairs.
            PileLengthMin = 0;
            PileLengthMax = 1000000;

            // LevelOfCap is the only pair with a negative lower limit and a zero upper limit, so
            // its range lies entirely at or below zero.
            LevelOfCapMin = -100;
            LevelOfCapMax = 0;

            MaxSupportsSpanMin = 0.1;
            MaxSupportsSpanMax = 100000;

            DepthOfZoneIMin = 0.1;
            DepthOfZoneIMax = 100000;

            DepthOfZoneIIMin = 0.1;
            DepthOfZoneIIMax = 100000;

            MaxSpanInZoneIMin = 0.1;
            MaxSpanInZoneIMax = 100000;

            MaxSpanInZoneIIMin = 0.1;
            MaxSpanInZoneIIMax = 100000;

            RMin = 0;
            RMax = 100000;

            MMin = 1;
            MMax = 99;

            NMin = 1;
            NMax = 99;
        }


        #region Zakres Wartości dla Poszczególnych Parametrów

        public static double DMin { get; private set; }

        public static double DMax { get; private set; }

        public static double BMin { get; private set; }

        public static double BMax { get; private set; }

        public static double PileLengthMin { get; private set; }

        public static double PileLengthMax { get; private set; }

        public static double LevelOfCapMin { get; private set; }

        public static double LevelOfCapMax { get; private set; }

        public static double MaxSupportsSpanMin { get; private set; }

        public static double MaxSupportsSpanMax { get; private set; }

        public static double DepthOfZoneIMin { get; private set; }

        public static double DepthOfZoneIMax { get; private set; }

        public static double DepthOfZoneIIMin { get; private set; }

        public static double DepthOfZoneIIMax { get; private set; }

        public static double MaxSpanInZoneIMin { get; private set; }

        public static double MaxSpanInZoneIMax { get; private set; }

        public static double MaxSpanInZoneIIMin { get; private set; }

        public static double MaxSpanInZoneIIMax { get; private set; }

        /// <summary>
        /// RMin alone has a public setter, so other code can change it after the static constructor
        /// runs, and every reader of this shared value sees the change.
        /// </summary>
        public static double RMin { get; set; }

        public static double RMax { get; private set; }

        public static int MMin { get; private set; }

        public static int MMax { get; private set; }

        public static int NMin { get; private set; }

        public static int NMax { get; private set; }

        #endregion
    }
}
