/*
 * Stores the inputs and results for one point of a wall calculation: two soil parameter sets, a
 * depth z, a layer number, a dredge flag and a group of double values read and written through
 * plain properties. A point is either built empty or filled from a CalculationDataModel. In the
 * second case the soil values go into SoilParameters, while LeftSoilParameters stays a fresh
 * default object. The computed doubles and isUnderDredge start at 0 and false and change only
 * through their setters, which this class never calls. Clone gives an independent copy with
 * separate SoilCharacteristic objects, so a copied point can be altered without touching the
 * original.
 */
namespace SheetPileWallClassModel.CharakteristicPoints
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using ResultsModule;
    
    [Serializable]
    public class CharacteristicPoint : ICloneable<CharacteristicPoint>
    {
        /// <summary>
        /// Each backing field below is read and written only through its matching property, which
        /// neither validates nor converts the value.
        /// </summary>
        private double ehdValue;

        /// <summary>
        /// Holds the soil set that the data-model constructor fills; it is shared by reference with
        /// whoever assigns it, until Clone replaces it in the copy.
        /// </summary>
        private SoilCharacteristic soilParameters;

        /// <summary>
        /// Neither constructor fills this set, so it keeps SoilCharacteristic defaults until a
        /// caller sets or edits it.
        /// </summary>
        private SoilCharacteristic leftSoilParameters;

        private double zValue;

        /// <summary>
        /// Defaults to false; nothing in this class sets it.
        /// </summary>
        private bool isUnderDredgeValue;

        private double eaghkValue;

        private double eaphkValue;

        private double eawhkValue;

        private double ephkValue;

        private double eaghdValue;

        private double eaphdValue;

        private double eawhdValue;

        private double ephdValue;

        private double tValue;

        private double aboveSoilWeightKValue;

        private double aboveSoilWeightDValue;

        private double aboveWallAncorageKValue;

        private double aboveWallAncorageDValue;

        /// <summary>
        /// Copied from CalculationDataModel.LayerNumber; 0 for a point built with the parameterless
        /// constructor.
        /// </summary>
        private int layerNumberValue;

        /// <summary>
        /// Both soil sets are allocated here so that SoilParameters and LeftSoilParameters are not
        /// null right after construction, which Clone depends on. NoInlining on the members only
        /// stops the JIT from inlining these calls and does not change any result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CharacteristicPoint()
        {
            SoilParameters = new SoilCharacteristic();
            LeftSoilParameters = new SoilCharacteristic();
        }

        /// <summary>
        /// A null soil throws NullReferenceException at the first read, soil.Ni. Values are mapped
        /// field by field into SoilParameters, and z and layerNumber are copied onto the point
        /// itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CharacteristicPoint(CalculationDataModel soil)
        {
            SoilParameters = new SoilCharacteristic();
            LeftSoilParameters = new SoilCharacteristic();
            SoilParameters.v = soil.Ni;
            SoilParameters.h = soil.H;
            z = soil.Z;
            SoilParameters.phiPrimk = soil.Fi;
            SoilParameters.cPrimk = soil.C;
            SoilParameters.E0 = soil.E0;
            SoilParameters.gammak = soil.GammaS;
            // GammaPrim is nullable and wins when it has a value, otherwise GammaD is used. For
            // example, GammaPrim null with GammaD 18 gives gammaPrimk 18, while GammaPrim 10 gives
            // 10 whatever GammaD holds.
            SoilParameters.gammaPrimk = soil.GammaPrim != null ? (double)soil.GammaPrim : soil.GammaD;
            layerNumber = soil.LayerNumber;
        }

        public SoilCharacteristic SoilParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return soilParameters;
            }

            // Keeps the given reference without copying it; assigning null here makes a later
            // Clone throw NullReferenceException.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                soilParameters = value;
            }
        }

        public SoilCharacteristic LeftSoilParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return leftSoilParameters;
            }

            // Same rule as SoilParameters: the reference is kept as given, and a null makes Clone
            // fail.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                leftSoilParameters = value;
            }
        }

        /// <summary>
        /// Set from soil.Z by the data-model constructor; a point built with the parameterless
        /// constructor starts at 0.
        /// </summary>
        public double z
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.zValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.zValue = value;
            }
        }

        public bool isUnderDredge
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isUnderDredgeValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isUnderDredgeValue = value;
            }
        }

        /// <summary>
        /// The k and d values below start at 0 and are filled by callers; the class keeps no
        /// relation between any pair, so setting one never updates another.
        /// </summary>
        public double eaghk
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.eaghkValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.eaghkValue = value;
            }
        }

        public double eaphk
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.eaphkValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.eaphkValue = value;
            }
        }

        public double eawhk
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.eawhkValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.eawhkValue = value;
            }
        }

        public double ephk
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ephkValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ephkValue = value;
            }
        }

        public double eaghd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.eaghdValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.eaghdValue = value;
            }
        }

        public double eaphd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.eaphdValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.eaphdValue = value;
            }
        }

        public double eawhd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.eawhdValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.eawhdValue = value;
            }
        }

        public double ephd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ephdValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ephdValue = value;
            }
        }

        public double ehd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ehdValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ehdValue = value;
            }
        }

        public double T
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tValue = value;
            }
        }

        /// <summary>
        /// The K and D weight and anchorage values are stored independently and are not derived
        /// from the soil sets.
        /// </summary>
        public double aboveSoilWeightK
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.aboveSoilWeightKValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.aboveSoilWeightKValue = value;
            }
        }

        public double aboveSoilWeightD
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.aboveSoilWeightDValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.aboveSoilWeightDValue = value;
            }
        }

        public double aboveWallAncorageK
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.aboveWallAncorageKValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.aboveWallAncorageKValue = value;
            }
        }

        public double aboveWallAncorageD
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.aboveWallAncorageDValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.aboveWallAncorageDValue = value;
            }
        }

        public int layerNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return layerNumberValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                layerNumberValue = value;
            }
        }

        /// <summary>
        /// Place of the point in its layer: 1 at the top, 2 at the bottom.
        /// </summary>
        public int barind { get; set; }

        /// <summary>
        /// MemberwiseClone copies every value field, including barind, along with the two
        /// references. Those references are then swapped for clones so the copy and the original no
        /// longer share soil sets. The casts throw InvalidCastException if SoilCharacteristic.Clone
        /// returns another type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CharacteristicPoint Clone()
        {
            var result = (CharacteristicPoint)MemberwiseClone();
            result.SoilParameters = (SoilCharacteristic)SoilParameters.Clone();
            result.LeftSoilParameters = (SoilCharacteristic)LeftSoilParameters.Clone();
            return result;
        }
    }
}
