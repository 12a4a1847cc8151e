using System;

namespace SheetPileWallClassModel.Results
{
  /// <summary>
  /// A class to store forces with their locations. 
  /// </summary>
  [Serializable]
  public class ForceWithLocation : ICloneable<ForceWithLocation>
  {
    public double Force { get; set; }
    public double h { get; set; }
    public double r { get; set; }

    /// <summary>
    /// A deep clone of this object.
    /// </summary>
    /// <returns>A clone of this instance with no references to the original one.</returns>
    public ForceWithLocation Clone()
    {
      // MemberwiseClone copies the three double properties by value, so the copy shares no state
      // with this instance.
      return (ForceWithLocation)this.MemberwiseClone();
    }
  }
}
