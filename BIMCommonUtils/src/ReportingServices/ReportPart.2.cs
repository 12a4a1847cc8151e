using System;
using System.Collections.Generic;

namespace BIMCommonUtils.ReportingServices
{
  /// <summary>
  /// Describes one report section, either an image or a list of HTML lines.
  /// </summary>
  public class ReportPart
  {

    public enum PartTypeEnum { IMAGE, HTML };

    // Unique index
    int _index;
    /// <summary>
    /// Set only by the constructor; uniqueness is left to callers.
    /// </summary>
    public int Index { get { return this._index; } }

    PartTypeEnum _partType = PartTypeEnum.IMAGE;
    /// <summary>
    /// PartType defines whether to expect image or text lines
    /// The default value is IMAGE
    /// </summary>
    public PartTypeEnum PartType { get { return this._partType; } set { this._partType = value; } }

    /// <summary>
    /// List of html lines
    /// </summary>
    List<string> _lines;
    /// <summary>
    /// Never null after construction unless a caller assigns null; starts empty.
    /// </summary>
    public List<string> Lines { get { return this._lines; } set { this._lines = value; } }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="index">Unique identifier</param>
    public ReportPart(int index)
    {
      this._index = index;
      // Image names stay null until set, so callers can tell which formats exist.
      this._imageName_png = null;
      this._imageName_jpg = null;
      this._imageName_gif = null;
      this._lines = new List<string>();
    }


    string _imageName_png;
    public string ImageName_png { get { return this._imageName_png; } set { this._imageName_png = value; } }

    string _imageName_jpg;
    public string ImageName_jpg { get { return this._imageName_jpg; } set { this._imageName_jpg = value; } }


    string _imageName_gif;
    public string ImageName_gif { get { return this._imageName_gif; } set { this._imageName_gif = value; } }
  }
}
