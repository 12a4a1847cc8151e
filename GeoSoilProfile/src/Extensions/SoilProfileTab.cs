/*
 * Holds pile and stiffness data for a soil profile view. PileParameters is a plain set of depth,
 * spacing, quantity and size values. KResults is one depth row of stiffness values that notifies
 * bound listeners when Z, Kxx or Kxy change, and its structural equality looks only at those three
 * values.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using GeoSoilDatabase;
using System.Windows;
using System.Windows.Controls;
using BIMCommonUtils;
using System.ComponentModel;
using GeoCommonUtils;
using System.Collections;
using GeoSoilProfile.SoilViewer;
using GeoSoilProfile.Extensions;
using System.Windows.Media.Media3D;

namespace GeoSoilProfile.Extensions
{
    /// <summary>
    /// Every property is an auto-property with no checks, so depths, spacings and quantities accept
    /// any value, including zero or negative.
    /// </summary>
    public class PileParameters
    {
        public double hDepth1 { get; set; }
        public double hDepth2 { get; set; }
        public double aSpacing1 { get; set; }
        public double aSpacing2 { get; set; }
        public Int32 aQuantity1 { get; set; }
        public Int32 aQuantity2 { get; set; }
        public double bPileSize  { get; set; }

    }
}

namespace GeoSoilProfile.SoilViewer
{
    public class KResults : INotifyPropertyChanged, IStructuralEquatable
    {
        private double _z;
        private double _kxx;
        private double _kxy;

        public double Z
        {
            get { return _z; }
            set
            {
                // The event fires only on a real change, so setting the same value again raises
                // nothing; NaN compares unequal to itself, so assigning NaN raises the event each
                // time.
                if (_z != value)
                {
                    _z = value;
                    OnPropertyChanged("Z");
                }
            }
        }

        public double Kxx
        {
            get { return _kxx; }
            set
            {
                if (_kxx != value)
                {
                    _kxx = value;
                    OnPropertyChanged("Kxx");
                }
            }
        }

        public double Kxy
        {
            get { return _kxy; }
            set
            {
                if (_kxy != value)
                {
                    _kxy = value;
                    OnPropertyChanged("Kxy");
                }
            }
        }

        /// <summary>
        /// Ks and Kw are plain auto-properties, so changing them raises no PropertyChanged event
        /// and has no effect on equality.
        /// </summary>
        public double Ks { get; set; }

        public double Kw { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised when no handler is attached or the name is null.
            if (PropertyChanged != null && propertyName != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        bool IStructuralEquatable.Equals(Object other, System.Collections.IEqualityComparer comparer)
        {
            Boolean result;

            if (other is KResults)
            {
                KResults pair = (KResults)other;
                // The comparer argument is ignored, and the doubles are compared exactly with ==.
                result = (Kxx == pair.Kxx) && (Kxy == pair.Kxy) && (Z == pair.Z) ;
            }
            else
            {
                result = false;
            }

            return result;
        }

        int IStructuralEquatable.GetHashCode(System.Collections.IEqualityComparer comparer)
        {
            // Every instance returns the same hash, so any two objects that Equals treats as equal
            // also share a hash.
            return 0;
        }
    }


    /// <summary>
    /// The stiffness steps Kxx and Kxy of one level of the pile stiffness chart.
    /// </summary>
    public class kResults
    {
        public double KxxStep { get; set; }

        public double KxyStep { get; set; }
    }
}
