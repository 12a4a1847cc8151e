using SheetPileWallClassModel.Enums;
using System;

namespace SheetPileWallClassModel.Critria
{
    /// <summary>
    /// 计算准则
    /// </summary>
    [Serializable]
    public class CalculationCriteria : ICloneable<CalculationCriteria>
    {
        /// <summary>
        /// Load combination these partial factors belong to.
        /// </summary>
        public FactorsCombinations Combination { get; set; }

        /// <summary>
        /// 永久荷载分项系数：
        /// </summary>
        public double gammaGp { get; set; }

        /// <summary>
        /// 永久荷载发挥系数：
        /// </summary>
        public double gammaGn { get; set; }

        /// <summary>
        /// 可变作用分项系数：
        /// </summary>
        public double gammaQp { get; set; }

        /// <summary>
        /// 可变作用技巧系数：
        /// </summary>
        public double gammaQn { get; set; }

        /// <summary>
        /// 土的内摩擦角分项系数：
        /// </summary>
        public double gammaPhiPrim { get; set; }

        /// <summary>
        /// 土的粘聚力分项系数：
        /// </summary>
        public double gammaCPrim { get; set; }

        /// <summary>
        /// 土的重度分项系数：
        /// </summary>
        public double gammaGamma { get; set; }

        /// <summary>
        /// 抗力分项系数：
        /// </summary>
        public double gammaRv { get; set; }

        /// <summary>
        /// 抗力分项系数：
        /// </summary>
        public double gammaRh { get; set; }

        /// <summary>
        /// 抗力分项系数：
        /// </summary>
        public double gammaRe { get; set; }

        /// <summary>
        /// 钢材强度分项系数：A3钢材（Q235）：1.12
        /// </summary>
        public double gammaA { get; set; }

        /// <summary>
        /// 扇形系数：
        /// </summary>
        public double gammaW { get; set; }

        /// <summary>
        /// Marks a factor set entered by the user rather than a predefined combination.
        /// </summary>
        public bool IsUserDefined { get; set; }

        /// <summary>
        /// Returns an independent set of factors, so one combination's values can be changed
        /// without touching the set it was copied from.
        /// </summary>
        public CalculationCriteria Clone()
        {
            // MemberwiseClone makes a shallow copy, which is a full copy here because every member
            // is a value type (double, bool, enum). Changing the copy never changes the original,
            // as long as no reference-type member is added.
            return this.MemberwiseClone() as CalculationCriteria;
        }
    }
}
