using System;
using SheetPileWallClassModel.Enums;
using SheetPileWallClassModel;

namespace SheetPileWallClassModel.Criteria
{
    /// <summary>
    /// Параметры расчета, задаваемые пользователем
    /// </summary>
    [Serializable]
    public class AlgorithmSettings
    {
        /// <summary>
        /// Limit value set by the user for the calculation.
        /// </summary>
        public double ImpassableMaximumValue { get; set; }

        ///<summary>
        /// Набор расчетных  параметров - уже не только песчаные или глинистые (ПВ = 3.2)
        ///</summary>
        public ComputationalApproach Approach { get; set; }

        ///<summary>
        /// Закреплить шпунтовую стену или только грунт (ПВ= 4.3)
        ///</summary>
        public ConstructionTypes ConstructionElement { get; set; }

        /// <summary>
        /// Предельное значение tau для цикла, выполняемого при определении предельного напряжения 
        /// для трение грунта о материал шпунтовой стенки
        /// </summary>
        public double maxT { get; set; }

        /// <summary>
        /// Set of partial factors applied when characteristic forces are turned into design forces.
        /// </summary>
        public FactorsCombinations GammaParameters { get; set; }

        public AlgorithmSettings()
        {
        }
    }
}
