using System;
using System.Collections.Generic;
using System.Linq;

namespace ResultsModule
{
    /// <summary>
    /// The pile group the pile screens edit: an M×N grid of piles with the spacings R11/R12 (along
    /// N) and R21/R22 (along M), the selected pile and the distribution of supports along the pile
    /// axis. One instance is shared by every screen.
    /// </summary>
    [Serializable]
    public class PileDataModel
    {
        /// <summary>
        /// In the order of the names ResultsModuleStrings.Pile_M_Positioning_00 and _01.
        /// </summary>
        public enum AllSupportsDistributions
        {
            Uniform,
            Zones
        }

        private static PileDataModel pileModel;

        private PileDataModel()
        {
            M = 1;
            N = 1;
            Id = 1;
            NumberOfPilesSelected = 1;
            Length = 10;
            SupportsDist_A = 1;
            HI = 5;
            AI = 1;
            AII = 1;
            UpdateN();
        }

        public static PileDataModel GetPileModel()
        {
            if (pileModel == null)
            {
                pileModel = new PileDataModel();
            }
            return pileModel;
        }

        public int M { get; set; }
        public int N { get; set; }
        public double? R11 { get; set; }
        public double? R12 { get; set; }
        public double? R21 { get; set; }
        public double? R22 { get; set; }

        /// <summary>
        /// Number of the selected pile, one of AllPileNmbers.
        /// </summary>
        public int Id { get; private set; }
        public int NumberOfPilesSelected { get; set; }
        public List<int> AllPileNmbers { get; private set; }

        public AllSupportsDistributions CurrentSupportsDistribution { get; set; }
        public string CurrentSupportsDistributionName { get; set; }

        /// <summary>
        /// Spacing of the supports when they are uniform.
        /// </summary>
        public double SupportsDist_A { get; set; }

        /// <summary>
        /// Length of zone I from the head of the pile and the spacings of the supports in zones I
        /// and II; zone II takes the rest of the pile.
        /// </summary>
        public double HI { get; set; }
        public double HII { get { return Length - HI; } }
        public double AI { get; set; }
        public double AII { get; set; }
        public double Length { get; set; }

        public void ChangePile(int id)
        {
            Id = id;
        }

        /// <summary>
        /// Numbers the piles of the M×N grid again after M or N has changed.
        /// </summary>
        public void UpdateN()
        {
            AllPileNmbers = Enumerable.Range(1, M * N).ToList();
            if (!AllPileNmbers.Contains(Id))
            {
                Id = 1;
            }
        }
    }
}
