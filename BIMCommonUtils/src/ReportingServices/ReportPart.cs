/*
 * Holds one piece of a report: an index fixed at construction, a kind that is either image or
 * HTML, a list of text lines, and separate PNG, JPEG and GIF image file names. Everything except
 * the index can be replaced after construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BIMCommonUtils.ReportingServices{
    public class ReportPart{
	private int _index;
	public int Index{
	    [MethodImpl(MethodImplOptions.NoInlining)]
		get{
		return _index;
	    }
	}
	/// <summary>
	/// PartType starts as IMAGE, the enum's first member, until it is set.
	/// </summary>
	private PartTypeEnum _partType;
	public PartTypeEnum PartType{
	    [MethodImpl(MethodImplOptions.NoInlining)]
		get{
		return _partType;
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
		set{
		_partType = value;
	    }	
	}
	private List<string> _lines;
	public List<string> Lines{
	    [MethodImpl(MethodImplOptions.NoInlining)]
		get{
		return _lines;
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
		set{
		_lines = value;
	    }	
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	    public ReportPart(int index){
	    _index = index;
	    // Starting with an empty list lets callers append lines at once; the setter can still
	    // replace it, including with null.
	    Lines = new System.Collections.Generic.List<string>();
	}
	public enum PartTypeEnum{
	    IMAGE,
		HTML
		    }
	private string _imageName_png;
	public string ImageName_png{
	    [MethodImpl(MethodImplOptions.NoInlining)]
		get{
		return _imageName_png;
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
		set{
		_imageName_png = value;
	    }	
	}
	private string _imageName_jpg;
	public string ImageName_jpg{
	    [MethodImpl(MethodImplOptions.NoInlining)]
		get{
		return _imageName_jpg;
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
		set{
		_imageName_jpg = value;
	    }	
	}
	private string _imageName_gif;
	public string ImageName_gif{
	    [MethodImpl(MethodImplOptions.NoInlining)]
		get{
		return _imageName_gif;
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
		set{
		_imageName_gif = value;
	    }	
	}
    }
}
