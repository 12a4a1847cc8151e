using System;
using System.Collections.Generic;
using SheetPileWallClassModel.Enums;

namespace SheetPileWallClassModel.Results
{
  /// <summary>
  /// Contains the partial results of the analysis excluding the prestresing forces.
  /// </summary>
  [Serializable]
  public class SheetPileWallPartialResult
  {
    /// <summary>
    /// Contains the passive water force.
    /// </summary>
    public ForceWithLocation Epw { get; set; }
    
    /// <summary>
    /// Contains the value of the max moment without prestressings.
    /// </summary>
    public ForceWithLocation RBg { get; set; }
    /// <summary>
    /// Contains the value of the max moment with prestressings.
    /// </summary>
    public ForceWithLocation RBp { get; set; }
    /// <summary>
    /// Contains the value of the max moment without water.
    /// </summary>
    public ForceWithLocation RBw { get; set; }

    /// <summary>
    /// Contains the active forces of the permanent ground forces.
    /// </summary>
    public List<ForceWithLocation> Eagk { get; set; }
    /// <summary>
    /// Contains the active forces of the permanent water forces.
    /// </summary>
    public List<ForceWithLocation> Eapk { get; set; }

    /// <summary>
    /// Contains the active forces of the total ground forces minus the inside excavation forces.
    /// </summary>
    public List<ForceWithLocation> Eawk { get; set; }
    /// <summary>
    /// Contains the pressure forces of the permanent ground forces.
    /// </summary>
    public List<ForceWithLocation> Epk { get; set; }
    
    /// <summary>
    /// Contains the active design forces of the permanent ground forces.
    /// </summary>
    public List<ForceWithLocation> Eagd { get; set; }
    /// <summary>
    /// Contains the pressure design forces of the permanent water forces.
    /// </summary>
    public List<ForceWithLocation> Eapd { get; set; }
    /// <summary>
    /// Contains the active design forces of the total ground forces minus the inside excavation forces.
    /// </summary>
    public List<ForceWithLocation> Eawd { get; set; }

    /// <summary>
    /// Contains the design pressure forces of the permanent ground forces.
    /// </summary>
    public List<ForceWithLocation> Epd { get; set; }
    
    /// <summary>
    /// The delta a factor used in the calculation.
    /// </summary>
    public double deltaA { get; set; }
    
    /// <summary>
    /// The highest hight that are above key hight of the key 4 section distance.
    /// </summary>
    public double h0 { get; set; }

    /// <summary>
    /// The maximum moment on the sheet pile (kN m/m).
    /// </summary>
    public double Mmax { get; set; }

    /// <summary>
    /// This is the length of the sheet pile Sk.
    /// </summary>
    public double Sk { get; set; }
    
    /// <summary>
    /// The constructor of the class.
    /// </summary>
    public SheetPileWallPartialResult()
    {
      // Every force and list is created here, so callers can read values or add entries straight
      // after construction without checking for null.
      Epw = new ForceWithLocation();

      // The three reaction entries start as separate instances with all values zero, so setting
      // one never changes another.
      RBg = new ForceWithLocation();
      RBp = new ForceWithLocation();
      RBw = new ForceWithLocation();

      // The characteristic lists (ending in k) stay empty until the analysis fills them; an empty
      // list means no force of that kind was added.
      Eagk = new List<ForceWithLocation>();
      Eapk = new List<ForceWithLocation>();
      Eawk = new List<ForceWithLocation>();

      Epk = new List<ForceWithLocation>();

      // The design lists (ending in d) are separate from the characteristic ones, so adding to one
      // set never changes the other.
      Eagd = new List<ForceWithLocation>();
      Eapd = new List<ForceWithLocation>();
      Eawd = new List<ForceWithLocation>();

      // Epd is the design counterpart of Epk and is likewise empty until filled.
      Epd = new List<ForceWithLocation>();
    }
  }
}
