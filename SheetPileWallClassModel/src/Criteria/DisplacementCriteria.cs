using System;

namespace SheetPileWallClassModel.Criteria
{
    /// <summary>
    /// The wall's tendency to rotate (Displacement) and the limit it must not pass.
    /// </summary>
    [Serializable]
    public class DisplacementCriteria
    {
        public double Displacement { get; set; }

        public double MaxDisplacement { get; set; }
    }
}
