/*
 * Builds four WPF Style objects for report flow documents: paragraph font, weight, alignment and
 * padding, and table cell borders, padding, background and font size. Each style is built on first
 * access and then kept in a static field. Font sizes come from an external lookup given numeric
 * keys and are turned into numbers by ParseSize. The static constructor first compares a value
 * derived from the assembly's public key token with a stored constant, then calls
 * InitializeRuntime and clears the caches.
 */
namespace BIMCommonUtils.ReportProcesor.Resources;

using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

public partial class ReportStyles
{
	/// <summary>
	/// Cache for SinglePar; stays null until the first get.
	/// </summary>
	private static Style singleParStyle;

	private static Style cellStyle;

	private static Style parStyle;

	private static Style zoneCellStyle;

	/// <summary>
	/// Sets only the font family from Resource1.Font, with no size, weight, alignment or padding,
	/// unlike ParStyle.
	/// </summary>
	public static Style SinglePar
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// Later calls return this same instance, so a change one caller makes to the style is
			// seen by every user.
			if (singleParStyle != null)
			{
				return singleParStyle;
			}
			singleParStyle = new Style();
			Setter fontFamily = new Setter(TextElement.FontFamilyProperty, new FontFamily(Resource1.Font));
			singleParStyle.Setters.Add(fontFamily);
			return singleParStyle;
		}
	}

	/// <summary>
	/// Paragraph style with normal weight, centered text, padding of 4 on every side, the shared
	/// font and a size from the lookup.
	/// </summary>
	public static Style ParStyle
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (parStyle != null)
			{
				return parStyle;
			}
			parStyle = new Style();
			Setter fontWeight = new Setter(TextElement.FontWeightProperty, FontWeights.Normal);
			Setter fontFamily = new Setter(TextElement.FontFamilyProperty, new FontFamily(Resource1.Font));
			Setter alignment = new Setter(Block.TextAlignmentProperty, TextAlignment.Center);
			// The lookup result for key 1606 must be a string that double.Parse accepts, or this
			// getter throws.
			Setter fontSize = new Setter(TextElement.FontSizeProperty, ParseSize(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(1606)));
			Setter padding = new Setter(Block.PaddingProperty, new Thickness(4.0));
			parStyle.Setters.Add(padding);
			parStyle.Setters.Add(fontWeight);
			parStyle.Setters.Add(fontFamily);
			parStyle.Setters.Add(alignment);
			parStyle.Setters.Add(fontSize);
			return parStyle;
		}
	}

	/// <summary>
	/// Like CellStyle but with a 0.5 border, padding of 3, centered text and a BlanchedAlmond
	/// background.
	/// </summary>
	public static Style ZoneCellStyle
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (zoneCellStyle != null)
			{
				return zoneCellStyle;
			}
			zoneCellStyle = new Style();
			Setter borderThickness = new Setter(TableCell.BorderThicknessProperty, new Thickness(0.5));
			Setter borderBrush = new Setter(TableCell.BorderBrushProperty, Brushes.Black);
			Setter padding = new Setter(TableCell.PaddingProperty, new Thickness(3.0));
			Setter alignment = new Setter(TableCell.TextAlignmentProperty, TextAlignment.Center);
			Setter background = new Setter(TextElement.BackgroundProperty, Brushes.BlanchedAlmond);
			Setter fontSize = new Setter(TextElement.FontSizeProperty, ParseSize(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(1614)));
			zoneCellStyle.Setters.Add(alignment);
			zoneCellStyle.Setters.Add(background);
			zoneCellStyle.Setters.Add(borderThickness);
			zoneCellStyle.Setters.Add(borderBrush);
			zoneCellStyle.Setters.Add(padding);
			zoneCellStyle.Setters.Add(fontSize);
			return zoneCellStyle;
		}
	}

	/// <summary>
	/// Plain table cell with a 0.4 black border and padding of 5, with no background or alignment
	/// set.
	/// </summary>
	public static Style CellStyle
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (cellStyle != null)
			{
				return cellStyle;
			}
			cellStyle = new Style();
			Setter borderThickness = new Setter(TableCell.BorderThicknessProperty, new Thickness(0.4));
			Setter borderBrush = new Setter(TableCell.BorderBrushProperty, Brushes.Black);
			Setter padding = new Setter(TableCell.PaddingProperty, new Thickness(5.0));
			Setter fontSize = new Setter(TextElement.FontSizeProperty, ParseSize(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(1622)));
			cellStyle.Setters.Add(borderThickness);
			cellStyle.Setters.Add(borderBrush);
			cellStyle.Setters.Add(padding);
			cellStyle.Setters.Add(fontSize);
			return cellStyle;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ReportStyles()
	{
		InitializeRuntime();
		qd(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static ReportStyles()
	{
		// The assembly's public key token is encoded as Base64 and passed with a fixed second
		// string to an external routine. The result must equal the constant below.
		string tokenText = Convert.ToBase64String(typeof(ReportStyles).Assembly.GetName().GetPublicKeyToken());
		string encodedToken = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO(tokenText, "eY5Zjc6Fs");
		if (encodedToken != "sbVXTFfqXyja5kUYjFQ2JcgitT7jHH6AemVR2j+367w=")
		{
			// The loop has no break, so on a mismatch the constructor gets no further unless the
			// call throws.
			while (true)
			{
				OnIntegrityFailure();
			}
		}
		InitializeRuntime();
		// Clearing the caches makes each getter build its style on first access.
		singleParStyle = null;
		cellStyle = null;
		parStyle = null;
		zoneCellStyle = null;
	}

	/// <summary>
	/// Casts to string and then parses with the current culture. For example, "12" gives 12.0. A
	/// non-string value throws InvalidCastException, null throws ArgumentNullException, and text
	/// that is not a number throws FormatException.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static double ParseSize(object value)
	{
		return double.Parse((string)value);
	}

	/// <summary>
	/// Called by both the instance and the static constructor before any style is built.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void InitializeRuntime()
	{
		PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void OnIntegrityFailure()
	{
		OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
	}
}
