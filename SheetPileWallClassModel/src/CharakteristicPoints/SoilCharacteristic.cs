/*
 * Holds a flat set of double values, each stored in a private field behind a property whose getter
 * and setter only read and write it, plus two auto-properties, ca1 and cb. No member validates,
 * converts or derives anything, so any value, including NaN, infinity or a negative number, is
 * kept exactly as given. Values persist only through serialization or through Clone, which lets a
 * caller vary one copy while the source stays unchanged.
 */
using System;

namespace SheetPileWallClassModel.CharakteristicPoints
{
    /// <summary>
    /// Serialization covers every private field, including the backing fields of the
    /// auto-properties, because all of them are plain doubles.
    /// </summary>
    [Serializable]
    public class SoilCharacteristic : ICloneable<SoilCharacteristic>
    {
        /// <summary>
        /// MemberwiseClone makes a shallow copy, but every field is a double value type, so the
        /// clone shares no state with the source; for example, setting beta to 30 on the clone
        /// leaves the source's beta at its old value.
        /// </summary>
        public SoilCharacteristic Clone()
        {
            // MemberwiseClone already returns object, so this cast changes nothing; the real
            // conversion is the cast back on return.
            object r= (object) base.MemberwiseClone();
           
            return (SoilCharacteristic) r;
        }

        /// <summary>
        /// Nothing is assigned here, so every value starts at 0.0, and a stored zero cannot be told
        /// apart from a value that was never set.
        /// </summary>
        public SoilCharacteristic()
        {}


        
        /// <summary>
        /// Each backing field below is read or written only by its own property and copied as a
        /// whole by Clone.
        /// </summary>
        private double _beta;

        

        private double _deltak;

        

        private double _h;

        

        private double _cPrimk;

        

        private double _gammak;

        

        private double _gammaPrimk;

        

        private double _v;

        

        private double _e0;

        

        private double _kah;

        

        private double _sigmak;

        

        private double _phiPrimk;

        

        private double _kph;

        

        private double _phiPrimd;

        

        private double _cPrimd;

        

        private double _gammaPrimd;

        

        private double _gammad;

        

        private double _sigmad;

        

        private double _kahd;

        

        private double _kphd;



        /// <summary>
        /// Like every explicit property in the class, this one is a pure pass-through with no range
        /// check or side effect, so callers must enforce any limits themselves.
        /// </summary>
        public double beta
        {
            get
            {
                return _beta;
            }
            set
            {
                _beta = value;
            }
        }



        public double deltak
        {
            get
            {
                return _deltak;
            }
            set
            {
                _deltak = value;
            }
        }



        public double h
        {
            get
            {
                return _h;
            }
            set
            {
                _h = value;
            }
        }



        public double cPrimk
        {
            get
            {
                return _cPrimk;
            }
            set
            {
                _cPrimk = value;
            }
        }



        public double gammak
        {
            get
            {
                return _gammak;
            }
            set
            {
                _gammak = value;
            }
        }



        public double gammaPrimk
        {
            get
            {
                return _gammaPrimk;
            }
            set
            {
                _gammaPrimk = value;
            }
        }



        public double v
        {
            get
            {
                return _v;
            }
            set
            {
                _v = value;
            }
        }



        public double E0
        {
            get
            {
                return _e0;
            }
            set
            {
                _e0 = value;
            }
        }



        public double Kah
        {
            get
            {
                return _kah;
            }
            set
            {
                _kah = value;
            }
        }



        public double sigmak
        {
            get
            {
                return _sigmak;
            }
            set
            {
                _sigmak = value;
            }
        }



        public double phiPrimk
        {
            get
            {
                return _phiPrimk;
            }
            set
            {
                _phiPrimk = value;
            }
        }



        public double Kph
        {
            get
            {
                return _kph;
            }
            set
            {
                _kph = value;
            }
        }



        public double phiPrimd
        {
            get
            {
                return _phiPrimd;
            }
            set
            {
                _phiPrimd = value;
            }
        }



        public double cPrimd
        {
            get
            {
                return _cPrimd;
            }
            set
            {
                _cPrimd = value;
            }
        }



        public double gammaPrimd
        {
            get
            {
                return _gammaPrimd;
            }
            set
            {
                _gammaPrimd = value;
            }
        }



        public double gammad
        {
            get
            {
                return _gammad;
            }
            set
            {
                _gammad = value;
            }
        }



        public double sigmad
        {
            get
            {
                return _sigmad;
            }
            set
            {
                _sigmad = value;
            }
        }



        public double Kahd
        {
            get
            {
                return _kahd;
            }
            set
            {
                _kahd = value;
            }
        }



        /// <summary>
        /// ca1 and cb have no explicit fields, yet Clone and serialization still copy their hidden
        /// backing fields exactly as they copy the named ones.
        /// </summary>
        public double ca1 { get; set; }

        public double cb { get; set; }

        /// <summary>
        /// As the last pass-through property, Kphd follows the same rule: whatever is assigned is
        /// returned unchanged.
        /// </summary>
        public double Kphd
        {
            get
            {
                return _kphd;
            }
            set
            {
                _kphd = value;
            }
        }
    }

}
