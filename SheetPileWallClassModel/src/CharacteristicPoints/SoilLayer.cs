/*
 * Holds one soil layer bounded by an upper and a lower characteristic point, with nine
 * ForceWithLocation results, an anchor force and three numeric values. The constructor fills every
 * force property with an empty instance but leaves both points null. Clone then builds a copy
 * whose points and most forces are separate instances from the original's.
 */
using System;

using SheetPileWallClassModel.Results;

namespace SheetPileWallClassModel.CharacteristicPoints
{
    [Serializable]
    public class SoilLayer : ICloneable<SoilLayer>
    {
        public ForceWithLocation Eagk { get; set; }
        
        public ForceWithLocation Eapk { get; set; }
        
        public ForceWithLocation Eawk { get; set; }
        
        public ForceWithLocation Epk { get; set; }
        
        public ForceWithLocation Eagd { get; set; }
        
        public ForceWithLocation Eapd { get; set; }
        
        public ForceWithLocation Eawd { get; set; }
        
        public ForceWithLocation Epd { get; set; }
        
        public ForceWithLocation Ead { get; set; }
        
        public int Number { get; set; }
        
        public CharakteristicPoints.CharacteristicPoint UpPoint { get; set; }

        public CharakteristicPoints.CharacteristicPoint DownPoint { get; set; }

        /// <summary>
        /// Thickness is the gap between the absolute depths, whichever sign z carries: UpPoint.z =
        /// -2 and DownPoint.z = -5 give |5 - 2| = 3. The setter discards any assigned value, so h
        /// always follows the points.
        /// </summary>
        public double h { get => Math.Abs(Math.Abs(this.DownPoint.z) - Math.Abs(this.UpPoint.z)); set {} }

        public bool isUnderDredge { get; set; }

        /// <summary>
        /// An anchor acting on the layer: Force, and its distance r above the design excavation
        /// level.
        /// </summary>
        public ForceWithLocation anchorPoint { get; set; }

        public double RBg { get; set; }

        public double RBp { get; set; }

        public double RBw { get; set; }

        public SoilLayer()
        {
            this.Eagk = new ForceWithLocation();
            this.Eawk = new ForceWithLocation();
            this.Epk = new ForceWithLocation();

            this.Eagd = new ForceWithLocation();
            this.Eapd = new ForceWithLocation();
            this.Epd = new ForceWithLocation();
            this.Eawd = new ForceWithLocation();

            this.Ead = new ForceWithLocation();
            this.anchorPoint = new ForceWithLocation();

            this.Eapk = new ForceWithLocation();
        }

        #region ICloneable<SoilLayer> Members

        /// <summary>
        /// Deep copy: points and forces get their own instances so editing the copy leaves this
        /// layer intact. Ead is cloned as well.
        /// </summary>
        public SoilLayer Clone()
        {
            // MemberwiseClone copies Number, isUnderDredge, RBg, RBp and RBw by value, and every
            // reference as-is. This includes anchorPoint, which the lines below do not replace, so
            // it stays shared with the original.
            SoilLayer row = (SoilLayer)this.MemberwiseClone();

            // The points must be assigned before cloning, because the constructor leaves them null
            // and Clone is called on them here.
            row.UpPoint = UpPoint.Clone();
            row.DownPoint = DownPoint.Clone();

            row.Eagk = (ForceWithLocation)Eagk.Clone();
            row.Eapk = (ForceWithLocation)Eapk.Clone();
            row.Eawk = (ForceWithLocation)Eawk.Clone();
            row.Epk = (ForceWithLocation)Epk.Clone();

            row.Eagd = (ForceWithLocation)Eagd.Clone();
            row.Eapd = (ForceWithLocation)Eapd.Clone();
            row.Eawd = (ForceWithLocation)Eawd.Clone();
            row.Epd = (ForceWithLocation)Epd.Clone();

            row.Ead = (ForceWithLocation)Ead.Clone();

            return row;
        }

        #endregion
    }
}
