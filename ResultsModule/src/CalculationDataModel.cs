using System;

namespace ResultsModule
{
    /// <summary>
    /// One soil layer of a side of the wall: its top level Z (negative downward), thickness H
    /// (the last layer is infinite) and the soil parameters the engine reads.
    /// </summary>
    [Serializable]
    public class CalculationDataModel
    {
        public double Z { get; set; }
        public double H { get; set; }
        public double GammaD { get; set; }
        public double GammaS { get; set; }
        public double GammaSr { get; set; }
        public double? GammaPrim { get; set; }
        public double IdIl { get; set; }
        public double Zc { get; set; }
        public double T0 { get; set; }
        public double Ni { get; set; }
        public double M0 { get; set; }
        public double Q0 { get; set; }
        public double C { get; set; }
        public double Fi { get; set; }
        public double E0 { get; set; }
        public double Ca1 { get; set; }
        public double Cb { get; set; }
        public bool? IsCohesive { get; set; }
        public bool IsSaturated { get; set; }
        public long Color { get; set; }
        public long Ident { get; set; }
        public string Symbol { get; set; }
        public string MoistureType { get; set; }
        public string LayerName { get; set; }
        public string Consolidation { get; set; }
        public string LayerNumberDesignation { get; set; }
        public int LayerNumber { get; set; }

        /// <summary>
        /// Upper and lower levels of the layer, taken from Z and H.
        /// </summary>
        public double Tupper { get => Z; set => Z = value; }
        public double Tlower { get => Z - H; set => H = Z - value; }

        public CalculationDataModel()
        {
        }

        public CalculationDataModel(bool isSaturated)
        {
            IsSaturated = isSaturated;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
