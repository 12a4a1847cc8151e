/*
 * Loads an RTF report template into a WPF FlowDocument, finds tag text in it, and later replaces
 * those tags with strings, images or UI controls, or fills its tables with rows. A caller loads
 * the template through a constructor or LoadReportFile, which fills Document and keeps a snapshot
 * of its top-level blocks in Blocks. AnalizeReport then walks those blocks, optionally styles
 * them, and records each tag in one of three dictionaries, each entry holding the Run the tag was
 * found in. After values are set through the indexer, SetImage, SetUIElement or
 * CreateDynamicTable, ProcessTemplate applies UI controls, then text markers, then images, editing
 * the shared document in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Text.RegularExpressions;
using System.Windows;
using System.Reflection;

using BIMCommonUtils.ReportProcesor.Resources;
using BIMCommonUtils.ReportProcesor.Interfaces;

namespace BIMCommonUtils.ReportProcesor
{
	public class ReportParser
	{
		
		/// <summary>
		/// Keyed by the exact regex match text. Markers are registered for all three tag kinds, so
		/// image and UI tags also appear here; the first Run found with a given key wins.
		/// </summary>
		internal Dictionary<string, ReportParser.MarkerTag> markers = new Dictionary<string, ReportParser.MarkerTag>();
		
		/// <summary>
		/// Only tags matched by the image pattern, each tied to the first Run containing it.
		/// </summary>
		internal Dictionary<string, ReportParser.ImageTag> images = new Dictionary<string, ReportParser.ImageTag>();
		
		/// <summary>
		/// Only tags matched by the UI pattern, filled by CollectUIElementTag.
		/// </summary>
		internal Dictionary<string, ReportParser.UIElementTag> uiElements = new Dictionary<string, ReportParser.UIElementTag>();
		
		/// <summary>
		/// The patterns come from resources; the same pattern strings are reused by Regex.Replace
		/// in ImageTag and UIElementTag.
		/// </summary>
		protected Regex markerTagRegex = new Regex(Resource1.MarkRegex);
		
		protected Regex imageTagRegex = new Regex(Resource1.ImageRegex);
		
		protected Regex uiTagRex = new Regex(Resource1.UIRegex);
		
		/// <summary>
		/// Running 1-based count of top-level tables seen while walking Blocks; table data is
		/// matched against it through ITableElements.TableNumber.
		/// </summary>
		protected int tablesCount;
		
		/// <summary>
		/// A separate list holding the document's top-level blocks as they were at load time;
		/// blocks added to the document later are not in it.
		/// </summary>
		private List<Block> blocks;
		
		private FlowDocument document;
		
		/// <summary>
		/// When true, ProcessInLineCollection turns subscript and superscript font variants into
		/// baseline shifts with smaller text.
		/// </summary>
		private bool isFontIndexForPrintChange;
		
		/// <summary>
		/// Write-only; a key not collected by AnalizeReport is silently ignored, so values must be
		/// set after analysis and with the full tag text as key.
		/// </summary>
		public string this[string key]
		{
			set
			{
				if (!this.markers.Keys.Contains(key))
				{
					return;
				}
				this.markers[key].Value = value;
			}
		}
		
		public List<Block> Blocks
		{
			get
			{
				return this.blocks;
			}
			set
			{
				this.blocks = value;
			}
		}
		
		/// <summary>
		/// Created on first read, so loading a template always has a document to load into.
		/// </summary>
		public FlowDocument Document
		{
			get
			{
				if (this.document == null)
				{
					this.document = new FlowDocument();
				}
				return this.document;
			}
			set
			{
				this.document = value;
			}
		}
		
		/// <summary>
		/// The getter is private; ProcessInLineCollection reads the backing field directly.
		/// </summary>
		public bool IsFontIndexForPrintChange
		{
			private get
			{
				return this.isFontIndexForPrintChange;
			}
			set
			{
				this.isFontIndexForPrintChange = value;
			}
		}
		
		/// <summary>
		/// The load result is discarded, so a failed load leaves Blocks null and the analysis
		/// methods need it set before use.
		/// </summary>
		public ReportParser(string fileName, Assembly assembly)
		{
			this.LoadReportFile(fileName, assembly);
		}
		
		public ReportParser(string filePath)
		{
			this.LoadReportFile(filePath);
		}
		
		/// <summary>
		/// Leaves Document and Blocks unset; LoadReportFile or the Blocks setter must run before
		/// AnalizeReport or CreateDynamicTable.
		/// </summary>
		public ReportParser()
		{
		}
		
		/// <summary>
		/// Unknown keys are ignored; the image is only placed when ProcessTemplate runs.
		/// </summary>
		public void SetImage(string key, System.Windows.Controls.Image image, double size)
		{
			if (!this.images.Keys.Contains(key))
			{
				return;
			}
			this.images[key].Image = image;
			this.images[key].Size = size;
		}
		
		public void SetUIElement(string key, System.Windows.UIElement control)
		{
			if (!this.uiElements.ContainsKey(key))
			{
				return;
			}
			this.uiElements[key].Element = control;
		}
		
		/// <summary>
		/// Each of the three loops sits in its own try, so an exception stops the rest of that
		/// category but the next category still runs. UI tags go first, so their tag text is
		/// already stripped from the run when markers sharing the same run apply.
		/// </summary>
		public FlowDocument ProcessTemplate()
		{
			this.tablesCount = 0;
			try
			{
				foreach (string key in this.uiElements.Keys)
				{
					if (this.uiElements[key] != null)
					{
						this.uiElements[key].Apply();
					}
				}
			}
			catch (Exception)
			{
			}
			try
			{
				foreach (string key in this.markers.Keys)
				{
					this.markers[key].Apply();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				foreach (string key in this.images.Keys)
				{
					this.images[key].Apply();
				}
			}
			catch (Exception)
			{
			}
			// Returns the field as is; with no template loaded and Document never read, it is
			// null.
			return this.document;
		}
		
		/// <summary>
		/// Removes the whole row only when the marker's Run sits in a Span directly in a Paragraph
		/// directly in a TableCell whose row is in a TableRowGroup; any other layout leaves the
		/// document unchanged.
		/// </summary>
		public void RemoveRowByMarker(string key)
		{
			if (!this.markers.Keys.Contains(key))
			{
				return;
			}
			TableRow tableRow = this.GetTableRow(this.markers[key].TargetRun);
			if (tableRow == null || !(tableRow.Parent is TableRowGroup))
			{
				return;
			}
			TableRowGroup tableRowGroup = tableRow.Parent as TableRowGroup;
			tableRowGroup.Rows.Remove(tableRow);
		}
		
		public virtual bool LoadReportFile(string reportTemplatePath)
		{
			try
			{
				using (FileStream fileStream = new FileStream(reportTemplatePath, FileMode.Open, FileAccess.Read))
				{
					// A TextRange over the whole document replaces its current content with the
					// RTF read from the file.
					new TextRange(this.Document.ContentStart, this.Document.ContentEnd).Load(fileStream, System.Windows.DataFormats.Rtf);
					// Blocks is rebuilt only after a successful load.
					this.Blocks = new List<Block>(this.document.Blocks);
				}
			}
			catch (Exception)
			{
				return false;
			}
			// Returns false when the load failed. On failure, Blocks keeps its earlier
			// value.
			return true;
		}
		
		public virtual bool LoadReportFile(string reportTemplatePath, Assembly assembly)
		{
			try
			{
				// Resource names are matched by substring, so the first name that contains the
				// given text wins, in the order the assembly reports them.
				foreach (string text in assembly.GetManifestResourceNames())
				{
					if (text.Contains(reportTemplatePath))
					{
						using (System.IO.Stream stream = assembly.GetManifestResourceStream(text))
						{
							new TextRange(this.Document.ContentStart, this.Document.ContentEnd).Load(stream, System.Windows.DataFormats.Rtf);
							this.Blocks = new List<Block>(this.document.Blocks);
						}
						return true;
					}
				}
			}
			catch (Exception)
			{
			}
			return false;
		}
		
		/// <summary>
		/// Applies the three styles and 0.3 borders to every paragraph, table and cell it reaches
		/// while collecting tags.
		/// </summary>
		public virtual void AnalizeReport(Style paragrpahStyle, Style tableStyle, Style cellStyle)
		{
			foreach (Block block in this.Blocks)
			{
				this.AnalizeReportRecurse(block, paragrpahStyle, tableStyle, cellStyle);
			}
		}
		
		/// <summary>
		/// Collects tags and sets 0.3 borders, leaving existing styles as they are.
		/// </summary>
		public virtual void AnalizeReport()
		{
			foreach (Block block in this.Blocks)
			{
				this.AnalizeReportRecurse(block);
			}
		}
		
		/// <summary>
		/// Table numbers are 1-based and count only top-level tables in Blocks. This overload does
		/// not reset tablesCount, so a second call keeps counting from where the last one stopped.
		/// Only ProcessTemplate and the other two overloads reset it. For each table, the first
		/// data element with its number wins.
		/// </summary>
		public virtual void CreateDynamicTable(IEnumerable<ITableElements> dataList)
		{
			foreach (Block block in this.Blocks)
			{
				if (block is Table)
				{
					this.tablesCount++;
					Table tableForFill = block as Table;
					// The list is enumerated twice, once by Any and once by First. With three
					// tables and data numbered 2 and 2, only table 2 is filled, with the first of
					// the two items.
					if (dataList.Any((ITableElements c) => c.TableNumber == this.tablesCount))
					{
						this.PrepareTable(tableForFill, dataList.First((ITableElements c) => c.TableNumber == this.tablesCount));
					}
				}
			}
		}
		
		/// <summary>
		/// Fills a table nested in an outer table: the outer one is picked by TableNumber, then the
		/// cell at row innerRowColumn and column innerTableColumn of its first row group, whose
		/// first block must be a Table.
		/// </summary>
		public virtual void CreateDynamicTable(ITableElements dataLines, int innerTableColumn, int innerRowColumn)
		{
			this.tablesCount = 0;
			foreach (Block block in this.Blocks)
			{
				if (!(block is Table))
				{
					continue;
				}
				this.tablesCount++;
				Table table = block as Table;
				if (this.tablesCount != dataLines.TableNumber)
				{
					continue;
				}
				// Out-of-range row or column indexes skip the table rather than throw; for example
				// row 3 in a group of 3 rows is skipped.
				if (innerRowColumn >= table.RowGroups[0].Rows.Count || innerTableColumn >= table.RowGroups[0].Rows[innerRowColumn].Cells.Count)
				{
					continue;
				}
				TableCell tableCell = table.RowGroups[0].Rows[innerRowColumn].Cells[innerTableColumn];
				if (tableCell == null)
				{
					continue;
				}
				Table innerTable = tableCell.Blocks.FirstBlock as Table;
				if (innerTable == null)
				{
					continue;
				}
				this.PrepareTable(innerTable, dataLines);
			}
		}
		
		/// <summary>
		/// Every top-level table gets 0.3 borders, not only the one filled. Numbering starts
		/// from zero on each call.
		/// </summary>
		public virtual void CreateDynamicTable(ITableElements dataLines)
		{
			this.tablesCount = 0;
			foreach (Block block in this.Blocks)
			{
				if (block is Table)
				{
					this.tablesCount++;
					Table table = block as Table;
					foreach (TableRowGroup tableRowGroup in table.RowGroups)
					{
						foreach (TableRow tableRow in tableRowGroup.Rows)
						{
							foreach (TableCell tableCell in tableRow.Cells)
							{
								tableCell.BorderThickness = new System.Windows.Thickness(0.3);
							}
						}
					}
					table.BorderThickness = new System.Windows.Thickness(0.3);
					// Borders were set above for every table, before this number check.
					if (this.tablesCount == dataLines.TableNumber)
					{
						this.PrepareTable(table, dataLines);
					}
				}
			}
		}
		
		public virtual void PrepareTable(Table table, ITableElements tableData)
		{
			// DataCollection must be an ITableLine, or the cast throws to the caller. New rows go
			// into the first row group only.
			List<List<LineObject>> lines = ((ITableLine)tableData.DataCollection).Lines;
			TableRowGroup tableRowGroup = (TableRowGroup)table.RowGroups[0];
			// Clears every existing row of the first group, not only the first one, before the
			// data rows are appended.
			if (tableData.DeleteHeader)
			{
				tableRowGroup.Rows.Clear();
			}
			foreach (List<LineObject> list in lines)
			{
				TableRow tableRow = new TableRow();
				foreach (LineObject lineObject in list)
				{
					if (lineObject.CellElement is string)
					{
						Paragraph paragraph = new Paragraph(new Run((string)lineObject.CellElement));
						paragraph.Style = ReportStyles.ParStyle;
						TableCell tableCell = new TableCell(paragraph);
						tableCell.ColumnSpan = lineObject.ColumnSpan;
						tableCell.Style = ReportStyles.CellStyle;
						tableRow.Cells.Add(tableCell);
					}
					else
					{
						// A non-string element is cast to Hyperlink; any other type throws, is
						// caught, and the cell is dropped, so later cells in that row shift left.
						try
						{
							Paragraph paragraph = new Paragraph((Hyperlink)lineObject.CellElement);
							paragraph.Style = ReportStyles.ParStyle;
							TableCell tableCell = new TableCell(paragraph);
							tableCell.ColumnSpan = lineObject.ColumnSpan;
							tableCell.Style = ReportStyles.CellStyle;
							tableRow.Cells.Add(tableCell);
						}
						catch (Exception)
						{
						}
					}
				}
				// A row is added even when all its cells were dropped.
				tableRowGroup.Rows.Add(tableRow);
			}
		}
		
		/// <summary>
		/// Every tag kind is registered as a marker whose value equals its key, so applying an
		/// untouched marker replaces the tag with itself and changes nothing.
		/// </summary>
		protected void CollectMarkerTag(Run runWithMarker)
		{
			try
			{
				foreach (Match match in this.markerTagRegex.Matches(runWithMarker.Text))
				{
					if (!this.markers.Keys.Contains(match.Value))
					{
						this.markers.Add(match.Value, new ReportParser.MarkerTag(match.Value, match.Value, runWithMarker));
					}
				}
				foreach (Match match in this.imageTagRegex.Matches(runWithMarker.Text))
				{
					if (!this.markers.Keys.Contains(match.Value))
					{
						this.markers.Add(match.Value, new ReportParser.MarkerTag(match.Value, match.Value, runWithMarker));
					}
				}
				foreach (Match match in this.uiTagRex.Matches(runWithMarker.Text))
				{
					if (!this.markers.Keys.Contains(match.Value))
					{
						this.markers.Add(match.Value, new ReportParser.MarkerTag(match.Value, match.Value, runWithMarker));
					}
				}
			}
			catch (Exception)
			{
			}
		}
		
		protected void CollectImageTag(Run runWithImage)
		{
			MatchCollection matchCollection = this.imageTagRegex.Matches(runWithImage.Text);
			foreach (Match match in matchCollection)
			{
				if (!this.images.Keys.Contains(match.Value))
				{
					// New image tags start with size 200 from the ImageTag constructor. Unlike the
					// other collectors, exceptions here are not caught.
					this.images.Add(match.Value, new ReportParser.ImageTag(runWithImage));
				}
			}
		}
		
		/// <summary>
		/// Regex failures are swallowed, leaving any tags found before the failure registered.
		/// </summary>
		protected void CollectUIElementTag(Run runWithMarker)
		{
			try
			{
				foreach (Match match in this.uiTagRex.Matches(runWithMarker.Text))
				{
					if (!this.uiElements.Keys.Contains(match.Value))
					{
						this.uiElements.Add(match.Value, new ReportParser.UIElementTag(runWithMarker));
					}
				}
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Walks up Parent links through text elements until it reaches a Paragraph; a chain that
		/// leaves text elements, such as a Run inside a TextBlock, gives null.
		/// </summary>
		protected System.Windows.Documents.Paragraph GetParagraph(DependencyObject dep)
		{
			if (dep is System.Windows.Documents.Paragraph)
			{
				return dep as System.Windows.Documents.Paragraph;
			}
			if (dep is System.Windows.Documents.TextElement)
			{
				return this.GetParagraph(((System.Windows.Documents.TextElement)dep).Parent);
			}
			return null;
		}
		
		/// <summary>
		/// Checks only one exact nesting: Run in Span in Paragraph in TableCell. A Run placed
		/// directly in a Paragraph gives null.
		/// </summary>
		protected System.Windows.Documents.TableRow GetTableRow(Run run)
		{
			if (!(run.Parent is Span))
			{
				return null;
			}
			Span span = run.Parent as Span;
			if (!(span.Parent is System.Windows.Documents.Paragraph))
			{
				return null;
			}
			System.Windows.Documents.Paragraph paragraph = span.Parent as System.Windows.Documents.Paragraph;
			if (!(paragraph.Parent is TableCell))
			{
				return null;
			}
			TableCell tableCell = paragraph.Parent as TableCell;
			return tableCell.Parent as System.Windows.Documents.TableRow;
		}
		
		/// <summary>
		/// Looks only at Runs placed directly in Paragraphs placed directly in cells; text inside
		/// Spans or nested tables is not seen, so such a table counts as empty.
		/// </summary>
		protected bool IsTableEmpty(Table table)
		{
			foreach (TableRowGroup tableRowGroup in table.RowGroups)
			{
				foreach (TableRow tableRow in tableRowGroup.Rows)
				{
					foreach (TableCell tableCell in tableRow.Cells)
					{
						foreach (Block block in tableCell.Blocks)
						{
							System.Windows.Documents.Paragraph paragraph = block as System.Windows.Documents.Paragraph;
							if (paragraph == null)
							{
								continue;
							}
							foreach (Inline inline in paragraph.Inlines)
							{
								Run run = inline as Run;
								if (run == null)
								{
									continue;
								}
								if (!string.IsNullOrEmpty(run.Text))
								{
									return false;
								}
							}
						}
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Runs are scanned for tags and Spans are recursed into; other inlines are skipped.
		/// </summary>
		protected virtual void ProcessInLineCollection(InlineCollection inlineCollection)
		{
			foreach (Inline inline in inlineCollection)
			{
				if (inline is Run)
				{
					Run run = inline as Run;
					if (this.isFontIndexForPrintChange)
					{
						// Each analysis pass multiplies the size again, so analysing twice with
						// the flag set takes a 10 pt run to 7 pt and then to 4.9 pt.
						if (run.Typography.Variants == FontVariants.Subscript)
						{
							run.BaselineAlignment = BaselineAlignment.Subscript;
							run.FontSize = run.FontSize * 0.7;
						}
						else if (run.Typography.Variants == FontVariants.Superscript)
						{
							run.BaselineAlignment = BaselineAlignment.Superscript;
							run.FontSize = run.FontSize * 0.7;
						}
					}
					// The resource substrings are a cheap pre-check; the regexes in the Collect
					// methods decide what is actually registered.
					if (run.Text.Contains(Resource1.MRK) || run.Text.Contains(Resource1.IMG) || run.Text.Contains(Resource1.UIE))
					{
						this.CollectMarkerTag(run);
					}
					if (run.Text.Contains(Resource1.IMG))
					{
						this.CollectImageTag(run);
					}
					if (run.Text.Contains(Resource1.UIE))
					{
						this.CollectUIElementTag(run);
					}
				}
				else if (inline is Span)
				{
					// Bold, Italic, Underline and Hyperlink derive from Span, so tags inside them
					// are found through this recursion.
					Span span = inline as Span;
					this.ProcessInLineCollection(span.Inlines);
				}
			}
		}
		
		/// <summary>
		/// Has no body here; calling it does nothing.
		/// </summary>
		protected virtual void ProcessInLineCollection(InlineCollection inlineCollection, object page)
		{
		}
		
		/// <summary>
		/// Only Paragraphs and Tables are handled; tags inside other block types, such as lists or
		/// sections, are not collected.
		/// </summary>
		private void AnalizeReportRecurse(System.Windows.Documents.Block block, Style paragrpahStyle, Style tableStyle, Style cellStyle)
		{
			if (block is System.Windows.Documents.Paragraph)
			{
				System.Windows.Documents.Paragraph paragraph = block as System.Windows.Documents.Paragraph;
				paragraph.Style = paragrpahStyle;
				this.ProcessInLineCollection(paragraph.Inlines);
				return;
			}
			// Nested tables inside cells reach here through the recursion below, so they get the
			// same styles and borders.
			if (!(block is Table))
			{
				return;
			}
			Table table = block as Table;
			table.Style = tableStyle;
			foreach (TableRowGroup tableRowGroup in table.RowGroups)
			{
				foreach (TableRow tableRow in tableRowGroup.Rows)
				{
					foreach (TableCell tableCell in tableRow.Cells)
					{
						tableCell.BorderThickness = new System.Windows.Thickness(0.3);
					}
				}
			}
			table.BorderThickness = new System.Windows.Thickness(0.3);
			foreach (TableRowGroup tableRowGroup in table.RowGroups)
			{
				foreach (TableRow tableRow in tableRowGroup.Rows)
				{
					foreach (TableCell tableCell in tableRow.Cells)
					{
						// The cell style is set before the cell's blocks are visited, so nested
						// tables are styled after their outer cell.
						tableCell.Style = cellStyle;
						foreach (Block innerBlock in tableCell.Blocks)
						{
							this.AnalizeReportRecurse(innerBlock, paragrpahStyle, tableStyle, cellStyle);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Same walk as the styled overload, but without assigning any styles.
		/// </summary>
		private void AnalizeReportRecurse(System.Windows.Documents.Block block)
		{
			if (block is System.Windows.Documents.Paragraph)
			{
				System.Windows.Documents.Paragraph paragraph = block as System.Windows.Documents.Paragraph;
				this.ProcessInLineCollection(paragraph.Inlines);
				return;
			}
			if (!(block is Table))
			{
				return;
			}
			Table table = block as Table;
			foreach (TableRowGroup tableRowGroup in table.RowGroups)
			{
				foreach (TableRow tableRow in tableRowGroup.Rows)
				{
					foreach (TableCell tableCell in tableRow.Cells)
					{
						tableCell.BorderThickness = new System.Windows.Thickness(0.3);
					}
				}
			}
			table.BorderThickness = new System.Windows.Thickness(0.3);
			foreach (TableRowGroup tableRowGroup in table.RowGroups)
			{
				foreach (TableRow tableRow in tableRowGroup.Rows)
				{
					foreach (TableCell tableCell in tableRow.Cells)
					{
						foreach (Block innerBlock in tableCell.Blocks)
						{
							this.AnalizeReportRecurse(innerBlock);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Holds the Run where a UI tag was found and the control that replaces it when Apply runs.
		/// </summary>
		internal class UIElementTag
		{
			protected UIElement sourceElement;
			
			protected UIElement element;
			
			protected System.Windows.Documents.Table table;
			
			private Run targetRun;
			
			public UIElement SourceElement
			{
				get
				{
					return this.sourceElement;
				}
				set
				{
					this.sourceElement = value;
				}
			}
			
			public System.Windows.Documents.Table Table
			{
				get
				{
					return this.table;
				}
				set
				{
					this.table = value;
				}
			}
			
			public UIElement Element
			{
				get
				{
					return this.element;
				}
				set
				{
					this.element = value;
				}
			}
			
			public Run TargetRun
			{
				get
				{
					return this.targetRun;
				}
				set
				{
					this.targetRun = value;
				}
			}
			
			public UIElementTag(Run run)
			{
				this.targetRun = run;
			}
			
			protected Paragraph GetParagraph(DependencyObject dep)
			{
				if (dep is Paragraph)
				{
					return dep as Paragraph;
				}
				if (dep is TextElement)
				{
					return this.GetParagraph(((TextElement)dep).Parent);
				}
				return null;
			}
			
			public void Apply()
			{
				// After a successful Apply targetRun is null, so later calls return here and the
				// control is not added twice.
				if (this.targetRun == null)
				{
					return;
				}
				try
				{
					Paragraph paragraph = this.GetParagraph(this.targetRun);
					if (paragraph == null)
					{
						return;
					}
					// The tag text is removed before the null check, so it is removed
					// even when no control was set. The control is appended at the end of the
					// paragraph, not where the tag stood.
					string rest = Regex.Replace(this.targetRun.Text, Resource1.UIRegex, string.Empty);
					// A run with text besides the tag keeps only that text; a run that held just
					// the tag is removed from its parent.
					if (rest.Length > 0)
					{
						this.targetRun.Text = rest;
						this.targetRun = null;
					}
					else if (!this.RemoveRun())
					{
						return;
					}
					if (this.Element == null)
					{
						return;
					}
					paragraph.Inlines.Add(this.Element);
				}
				catch (ArgumentException)
				{
				}
			}
			
			/// <summary>
			/// Clearing Element after adding keeps the same control from being inserted twice.
			/// </summary>
			protected void AddElement(Paragraph paragraph)
			{
				paragraph.Inlines.Add(this.Element);
				this.Element = null;
			}
			
			/// <summary>
			/// Handles only runs whose direct parent is a Span, TextBlock or Paragraph. TargetRun
			/// must be non-null when this is called.
			/// </summary>
			public bool RemoveRun()
			{
				if (this.TargetRun.Parent is Span)
				{
					Span span = this.TargetRun.Parent as Span;
					span.Inlines.Remove(this.TargetRun);
				}
				else if (this.TargetRun.Parent is System.Windows.Controls.TextBlock)
				{
					System.Windows.Controls.TextBlock textBlock = this.TargetRun.Parent as System.Windows.Controls.TextBlock;
					textBlock.Inlines.Remove(this.TargetRun);
				}
				else if (this.TargetRun.Parent is Paragraph)
				{
					Paragraph paragraph = this.TargetRun.Parent as Paragraph;
					paragraph.Inlines.Remove(this.TargetRun);
				}
				else
				{
					// TargetRun stays set, and Apply then returns without adding the control.
					return false;
				}
				this.TargetRun = null;
				return true;
			}
		}
		
		/// <summary>
		/// Holds the Run where an image tag was found and the image that replaces it; AddImage
		/// clears Image, so each image is placed once.
		/// </summary>
		internal class ImageTag
		{
			private System.Windows.Documents.Figure figure;
			
			private System.Windows.Controls.Image image;
			
			private Run targetRun;
			
			private double size;
			
			public double Size
			{
				get
				{
					return this.size;
				}
				set
				{
					this.size = value;
				}
			}
			
			public System.Windows.Controls.Image Image
			{
				get
				{
					return this.image;
				}
				set
				{
					this.image = value;
				}
			}
			
			private System.Windows.Documents.Figure Figure
			{
				get
				{
					return this.figure;
				}
				set
				{
					this.figure = value;
				}
			}
			
			private Run TargetRun
			{
				get
				{
					return this.targetRun;
				}
				set
				{
					this.targetRun = value;
				}
			}
			
			public ImageTag(Run run)
			{
				this.size = 200.0;
				this.targetRun = run;
			}
			
			public void Apply()
			{
				if (this.Image == null)
				{
					return;
				}
				// Once the run has been consumed this branch runs instead: it swaps the Figure for
				// the image in the Figure's paragraph.
				if (this.TargetRun == null)
				{
					if (!(this.Figure.Parent is Paragraph))
					{
						return;
					}
					Paragraph figureParagraph = this.Figure.Parent as Paragraph;
					figureParagraph.Inlines.Remove(this.Figure);
					this.AddImage(figureParagraph);
					return;
				}
				Paragraph paragraph = this.GetParagraph(this.TargetRun);
				if (paragraph == null)
				{
					return;
				}
				// Removes all image tags from the run text; the remaining text decides whether the
				// run is kept or removed.
				string rest = Regex.Replace(this.TargetRun.Text, Resource1.ImageRegex, string.Empty);
				if (rest.Length > 0)
				{
					this.TargetRun.Text = rest;
					this.TargetRun = null;
				}
				else if (!this.RemoveRun())
				{
					return;
				}
				this.AddImage(paragraph);
			}
			
			protected bool RemoveRun()
			{
				if (this.TargetRun.Parent is Span)
				{
					Span span = this.TargetRun.Parent as Span;
					span.Inlines.Remove(this.TargetRun);
				}
				else if (this.TargetRun.Parent is System.Windows.Controls.TextBlock)
				{
					System.Windows.Controls.TextBlock textBlock = this.TargetRun.Parent as System.Windows.Controls.TextBlock;
					textBlock.Inlines.Remove(this.TargetRun);
				}
				else if (this.TargetRun.Parent is Paragraph)
				{
					Paragraph paragraph = this.TargetRun.Parent as Paragraph;
					paragraph.Inlines.Remove(this.TargetRun);
				}
				else
				{
					return false;
				}
				this.TargetRun = null;
				return true;
			}
			
			protected void AddImage(Paragraph paragraph)
			{
				paragraph.Inlines.Add(this.Image);
				this.Image = null;
			}
			
			protected Paragraph GetParagraph(DependencyObject dep)
			{
				if (dep is Paragraph)
				{
					return dep as Paragraph;
				}
				if (dep is TextElement)
				{
					return this.GetParagraph(((TextElement)dep).Parent);
				}
				return null;
			}
		}
		
		/// <summary>
		/// Replaces a tag in its Run with a string value, splitting multi-line values into separate
		/// runs.
		/// </summary>
		internal class MarkerTag
		{
			private const string UnderlineSeparator = "UNDERLINE_SEPARATOR";
			
			private string key;
			
			private string value;
			
			private Run targetRun;
			
			public string Key
			{
				get
				{
					return this.key;
				}
				set
				{
					this.key = value;
				}
			}
			
			public string Value
			{
				get
				{
					return this.value;
				}
				set
				{
					this.value = value;
				}
			}
			
			public Run TargetRun
			{
				get
				{
					return this.targetRun;
				}
			}
			
			public MarkerTag(string keyAdd, string parameterName, Run run)
			{
				this.key = keyAdd;
				this.value = parameterName;
				this.targetRun = run;
			}
			
			public void Apply()
			{
				if (this.targetRun == null)
				{
					return;
				}
				try
				{
					// string.Replace with a null new value removes the tag. Key then becomes null,
					// so a later call throws ArgumentNullException, an ArgumentException caught
					// below, and does nothing.
					if (this.Value == null)
					{
						this.TargetRun.Text = this.TargetRun.Text.Replace(this.Key, this.Value);
						this.Key = this.Value;
						return;
					}
					string[] lines = this.Value.Split(new string[]
					{
						Environment.NewLine
					}, StringSplitOptions.None);
					// Single-line path. With key K and value 5, text "a K" becomes "a 5" and Key
					// becomes 5, so a later value replaces every "5" in the run.
					if (lines.Count<string>() <= 1)
					{
						this.TargetRun.Text = this.TargetRun.Text.Replace(this.Key, this.Value);
						this.Key = this.Value;
						return;
					}
					Span span = this.TargetRun.Parent as Span;
					// Only a paragraph that is the run's parent or its Span's parent is found;
					// deeper nesting returns with the tag left in place.
					Paragraph paragraph = span == null ? this.TargetRun.Parent as Paragraph : span.Parent as Paragraph;
					if (paragraph == null)
					{
						return;
					}
					// A multi-line value drops the tag from the run and appends every line to the
					// end of the paragraph that holds the run or its Span, each followed by a
					// LineBreak. Key is not updated on this path.
					this.TargetRun.Text = this.TargetRun.Text.Replace(this.Key, string.Empty);
					// TargetRun is kept and Key is unchanged, so calling Apply again appends the
					// lines a second time.
					for (int i = 0; i < lines.Count<string>(); i++)
					{
						string[] parts = lines[i].Split(new string[]
						{
							UnderlineSeparator
						}, StringSplitOptions.None);
						Inline inline;
						// A line without the separator becomes a plain run 2 pt smaller than the
						// tag's run, e.g. 12 pt becomes 10 pt.
						if (parts.Count<string>() <= 1)
						{
							inline = new Run(lines[i]);
							inline.FontFamily = this.TargetRun.FontFamily;
							inline.FontSize = this.TargetRun.FontSize - 2.0;
							paragraph.Inlines.Add(inline);
						}
						else
						{
							// Only the text between the first and second separator is kept, bold
							// and underlined. "UNDERLINE_SEPARATORTitle" splits to an empty string
							// and "Title", so "Title" is shown.
							inline = new Underline(new Bold(new Run(parts[1])));
							inline.FontFamily = this.TargetRun.FontFamily;
							inline.FontSize = this.TargetRun.FontSize;
							paragraph.Inlines.Add(inline);
						}
						paragraph.Inlines.Add(new LineBreak());
					}
				}
				catch (ArgumentException)
				{
				}
			}
		}
	}
}
