using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BIMCommonUtils;
using BIMCommonUtils.ReportProcesor.Interfaces;
using BIMCommonUtils.ReportProcesor.Resources;
using Block = System.Windows.Documents.Block;
using Image = System.Windows.Controls.Image;

namespace BIMCommonUtils.ReportProcesor
{
    /// <summary>
    /// Report filen for å lage automatiske rapporter fra RTF maler
    /// </summary>
    /// <code>
    /// Eksempel på hvordan bruke reportParseren i koden 
    /// ReportParser reportMaker = new ReportParser(templatePath);
    /// reportMaker.AnalizeReport(); //< Collects the markers of the report template
    /// reportMaker["[dated]"] = "2021-06-14"; //< Text to a marker in the report template
    /// reportMaker.CreateDynamicTable(tableElements); //< Fills the table with the same TableNumber
    /// reportMaker.Document = reportMaker.ProcessTemplate(); //< Replaces the markers with their text, images and ui elements
    /// xpsDocWriter.Write(reportMaker.Document); //< Lagring the report to a xps document
    /// </code>
    public class ReportParser
    {
        protected Regex markerTagRegex;
        protected Regex imageTagRegex;
        protected Regex uiTagRex;
        protected int tablesCount;
        private FlowDocument document;
        
        /// <summary>
        /// Setter teksten som skal erstatte markeren med nøkkelen
        /// </summary>
        public string this[string key]
        {
            set
            {
                // Keys are the exact text the marker pattern matched. AnalizeReport must run
                // first, otherwise every set is ignored. Unknown keys are ignored without error.
                if (!MarkerDictionary.Keys.Contains(key)) return;
                MarkerDictionary[key].Text = value;
            }
        }

        /// <summary>
        /// Report templaten som alle elementer lagres der
        /// </summary>
        public List<System.Windows.Documents.Block> Blocks { get; set; }

        /// <summary>
        /// Resultatet som kommer etter prosessering av templaten
        /// </summary>
        public FlowDocument Document
        {
            get
            {
                // Created on first access, so loading always has a document to fill.
                if (document == null)
                    document = new FlowDocument();
                return document;
            }
            set { document = value; }
        }

        /// <summary>
        /// Lagrer elementer som har marker for å endres med tekst elementene sine
        /// </summary>
        internal Dictionary<string, MterksRun> MarkerDictionary;


        /// <summary>
        /// Lagrer elementer som har marker for å endres med bilde elementene sine
        /// </summary>
        internal Dictionary<string, ImageMarker> ImageMarkerDict;
        
        /// <summary>
        /// Lagrer elementer som har marker for å endres med ui elementene sine
        /// </summary>
        internal Dictionary<string, UIElementMarker> UIElementDict;

        /// <summary>
        /// For et bestemt tilfellet når teksten er gammel stil, bytt størrelsen til 70% av original
        /// </summary>
        public bool IsFontIndexForPrintChange { private get; set; }

        /// <summary>
        /// Initialization. reads the report template from the resources of the assembly.
        /// </summary>
        public ReportParser(string fileName, Assembly assembly)
        {
            IsFontIndexForPrintChange = false;
            // The marker patterns come from the Resource1 resources, as do the tag texts checked
            // in ProcessInLineCollection.
            markerTagRegex = new Regex(Resource1.MarkRegex);
            imageTagRegex = new Regex(Resource1.ImageRegex);
            uiTagRex = new Regex(Resource1.UIRegex);
            MarkerDictionary = new Dictionary<string, MterksRun>();
            ImageMarkerDict = new Dictionary<string, ImageMarker>();
            UIElementDict = new Dictionary<string, UIElementMarker>();
            LoadReportFile(fileName, assembly);
        }

        /// <summary>
        /// Initialization. reads the report template from the path.
        /// </summary>
        /// <param name="filePath"></param>
        public ReportParser(string filePath)
        {
            IsFontIndexForPrintChange = false;
            markerTagRegex = new Regex(Resource1.MarkRegex);
            imageTagRegex = new Regex(Resource1.ImageRegex);
            uiTagRex = new Regex(Resource1.UIRegex);
            MarkerDictionary = new Dictionary<string, MterksRun>();
            ImageMarkerDict = new Dictionary<string, ImageMarker>();
            UIElementDict = new Dictionary<string, UIElementMarker>();
            LoadReportFile(filePath);
        }

        /// <summary>
        /// Initialization.
        /// </summary>
        public ReportParser()
        {
            IsFontIndexForPrintChange = false;
            markerTagRegex = new Regex(Resource1.MarkRegex);
            imageTagRegex = new Regex(Resource1.ImageRegex);
            uiTagRex = new Regex(Resource1.UIRegex);
            MarkerDictionary = new Dictionary<string, MterksRun>();
            ImageMarkerDict = new Dictionary<string, ImageMarker>();
            UIElementDict = new Dictionary<string, UIElementMarker>();
        }


        /// <summary>
        /// Metoden lagrer et image til noka taggen
        /// </summary>
        /// <param name="key">Taggen som image vil vises på</param>
        /// <param name="image">Imaget som vil vises</param>
        /// <param name="size">Størrelsen av imaget</param>
        public void SetImage(string key, Image image, double size)
        {
            // Only keys found by AnalizeReport are accepted; any other key is ignored.
            if (ImageMarkerDict.Keys.Contains(key))
            {
                ImageMarkerDict[key].Image = image;
                ImageMarkerDict[key].Size = size;
            }
        }
        
        /// <summary>
        ///     Metoden lagrer et control(element)(textBox, combo, slide, datumpiker og ...) til noke taggen.
        /// </summary>
        /// <param name="key">Taggen som image vil vises på</param>
        /// <param name="control">UI elementet som vil vises</param>
        public void SetUIElement(string key, UIElement control)
        {
            // Only keys found by AnalizeReport are accepted; any other key is ignored.
            if (UIElementDict.ContainsKey(key))
                UIElementDict[key].Control = control;
        }


        /// <summary>
        /// Bytter alle markerne i dokumentet med tekst, bilder og ui elementer
        /// </summary>
        /// <returns> Return det prosesserte dokumentet</returns>
        public FlowDocument ProcessTemplate()
        {
            // Table numbering in CreateDynamicTable starts again from 1 after this.
            tablesCount = 0;
            try
            {
                // UI markers are handled first, then text markers, then images. Every image or UI
                // marker also has an entry in MarkerDictionary whose Text is its own key. The text
                // pass therefore leaves those runs unchanged, unless a text was set for the same
                // key. Each pass has its own try, so an exception stops only the rest of that
                // pass.
                foreach (var key in UIElementDict.Keys)
                {
                    if (UIElementDict[key] == null) continue;
                    UIElementDict[key].Process();
                }
            }
            catch (Exception)
            {
            }

            try
            {
                foreach (var key in MarkerDictionary.Keys)
                    MarkerDictionary[key].Process();
            }
            catch (Exception)
            {
            }

            try
            {
                foreach (var key in ImageMarkerDict.Keys)
                    ImageMarkerDict[key].Process();
            }
            catch (Exception)
            {
            }

            return document;
        }


        /// <summary>
        ///     I elementene må det finnes et tag med @key for å slette riktig
        /// </summary>
        /// <param name="key">Taggen som skal slette linjen den ligger på</param>
        public void RemoveRowByMarker(string key)
        {
            // Works for any key collected by AnalizeReport. The row is found only when the marker
            // run sits in a Span inside a Paragraph directly in a TableCell; any other layout
            // leaves the table unchanged.
            if(!MarkerDictionary.Keys.Contains(key)) return;
            var tableRow = GetTableRow(MarkerDictionary[key].TextRun);
            if (tableRow == null || !(tableRow.Parent is TableRowGroup)) return;
            (tableRow.Parent as TableRowGroup).Rows.Remove(tableRow);
        }

        /// <summary>
        /// Lagrer og prossiserer dokumentet med report_templates.rtf for behanldlingen av rapporten som skjer automatisk. 
        /// </summary>
        public virtual bool LoadReportFile(string reportTemplatePath)
        {
            try
            {
                using (FileStream fileStream = new FileStream(reportTemplatePath, FileMode.Open, FileAccess.Read))
                {
                    // The TextRange spans the whole document, so loading replaces any earlier
                    // content. Blocks is a copy of the top-level blocks taken at this point, and
                    // AnalizeReport and CreateDynamicTable walk only that copy.
                    new TextRange(Document.ContentStart, Document.ContentEnd).Load(fileStream, DataFormats.Rtf);
                    Blocks = new List<Block>(Document.Blocks);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lagrer og prossiserer dokumentet med report_templates.rtf for behanldlingen av rapporten som skjer automatisk. 
        /// </summary>
        public virtual bool LoadReportFile(string reportTemplatePath, Assembly assembly)
        {
            try
            {
                var assembly1 = assembly;
                foreach (string res in assembly1.GetManifestResourceNames())
                {
                    // This is a substring match: the first resource whose name contains the given
                    // text is loaded, in the order the assembly lists them.
                    if (res.Contains(reportTemplatePath))
                    {
                        using (Stream fileStream = assembly1.GetManifestResourceStream(res))
                        {
                            new TextRange(Document.ContentStart, Document.ContentEnd).Load(fileStream, DataFormats.Rtf);
                            Blocks = new List<Block>(Document.Blocks);
                        }
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            
            return false;
        }

        /// <summary>
        /// Rekurserer blokkene og prosesserer dem 
        /// </summary>
        /// <param name="paragrpahStyle">All paragraf elementene vil brukes mot den</param>
        /// <param name="tableStyle">Alle tabell stilene vil brukes mot denne</param>
        /// <param name="cellStyle">Alle cell elementene vil brukes mot den</param>
        public virtual void AnalizeReport(Style paragrpahStyle, Style tableStyle, Style cellStyle)
        {
            foreach (var VARIABLE in Blocks) 
            {
                CollectBlockInformations(VARIABLE, paragrpahStyle, tableStyle, cellStyle);
            }
        }

        /// <summary>
        /// Rekurserer blokkene og prosesserer dem 
        /// </summary>
        public virtual void AnalizeReport()
        {
            foreach (var VARIABLE in Blocks)
            {
                CollectBlockInformations(VARIABLE);
            }
        }

        /// <summary>
        /// Ved å legge til alle tablene det skal brukes i tableData vil alle de samme tablene løpe gjennm med dataene som er i tableData
        /// </summary>
        /// <param name="dataList">En serie med tableData som skal være der for å hente dataene fra</param>
        public virtual void CreateDynamicTable(IEnumerable<ITableElements> dataList)
        {
            // Top-level tables are numbered from tablesCount + 1 in block order, and tables inside
            // cells are not counted. tablesCount is 0 after construction and after
            // ProcessTemplate. For blocks Paragraph, Table, Table, the tables get numbers 1 and 2.
            // When a number appears in several entries, only the first is used.
            Blocks.ForEach(block =>
            {
                if (block is Table table)
                {
                    tablesCount++;
                    if (dataList.Any(c => c.TableNumber == tablesCount))
                    {
                        PrepareTable(table, dataList.First(c => c.TableNumber == tablesCount));
                    }
                }
            });
        }

        /// <summary>
        /// Metoden fyller tabellen som ligger inni en celle av tabellen med dataene
        /// </summary>
        /// <param name="dataLines">Alle dataene som skal føres inn i tabellen Strukt gitt av klient</param>
        /// <param name="innerTableColumn">Inni elementet der kolonnen skal popluags med dataer der</param>
        /// <param name="innerRowColumn">Inni elementet der raden skal popluags med dataer der</param>
        ///       
        public virtual void CreateDynamicTable(ITableElements dataLines,
            int innerTableColumn, int innerRowColumn)
        {
            // Counts from zero here, so TableNumber always refers to the same top-level table
            // whatever ran before.
            tablesCount = 0;
            foreach (var block in Blocks)
            {
                if (!(block is Table)) continue;
                tablesCount++;
                var table = block as Table;
                if (tablesCount != dataLines.TableNumber) continue;
                var rows = table.RowGroups[0].Rows;
                // Only the upper bounds are checked, so both indices must be zero or more. Rows
                // come from the first row group only.
                if (innerRowColumn >= rows.Count || innerTableColumn >= rows[innerRowColumn].Cells.Count) continue;
                var cell = rows[innerRowColumn].Cells[innerTableColumn];
                if (cell == null) continue;
                // The nested table has to be the first block in that cell.
                var innerTable = cell.Blocks.FirstBlock as Table;
                if (innerTable == null) continue;
                PrepareTable(innerTable, dataLines);
            }
        }

        /// <summary>
        /// Metoden setter rammene til tabellene og fyller tabellen med dataene
        /// </summary>
        /// <param name="dataLines">Alle dataene som skal føres inn i tabellen Strukt gitt av klient</param>
        ///       
        public virtual void CreateDynamicTable(ITableElements dataLines)
        {
            // Numbering starts from zero on each call. Every top-level table gets
            // 0.3 borders, not only the one that is filled.
            tablesCount = 0;
            foreach (var block in Blocks)
            {
                //Set Table Border
                if (!(block is Table)) continue;
                tablesCount++;
                var table = block as Table;
                foreach (var rowGroup in table.RowGroups)
                {
                    foreach (var row in rowGroup.Rows)
                    {
                        foreach (var cell in row.Cells)
                        {
                            cell.BorderThickness = new Thickness(0.3);
                        }
                    }
                }

                table.BorderThickness = new Thickness(0.3);
                if (tablesCount == dataLines.TableNumber)
                    PrepareTable(table, dataLines);
            }
        }


        /// <summary>
        /// Dataene vil settes inn i tabellen
        /// </summary>
        /// <param name="table">Table</param>
        /// <param name="tableData">Innholdet til den tabellen</param>
        public virtual void PrepareTable(Table table, ITableElements
            tableData)
        {
            var groups = tableData.DataCollection.Lines;
            // The table needs at least one row group, and new rows go into the first one.
            var rowGroup = table.RowGroups[0];
            // DeleteHeader clears every existing row of that group, not only a header row.
            if (tableData.DeleteHeader)
            {
                rowGroup.Rows.Clear();
            }

            foreach (var cl in groups)
            {
                var row = new TableRow();
                foreach (var cell in cl)
                {
                    // Strings become plain runs. Any other cell element is taken as a Hyperlink.
                    if (cell.CellElement is string)
                    {
                        var block_cp = new Paragraph(new Run((cell as LineObject).CellElement as string));
                        block_cp.Style = (Style) ReportStyles.ParStyle;
                        var e = new TableCell(block_cp);
                        e.ColumnSpan = ((LineObject) cell).ColumnSpan;
                        e.Style = (Style) ReportStyles.CellStyle;
                        row.Cells.Add(e);
                    }
                    else
                    {
                        // A cell that throws here is left out, so its row ends up with fewer
                        // cells.
                        try
                        {
                            var block_cp = new Paragraph((cell as LineObject).CellElement as Hyperlink);
                            block_cp.Style = (Style) ReportStyles.ParStyle;
                            var e = new TableCell(block_cp);
                            e.ColumnSpan = ((LineObject) cell).ColumnSpan;
                            e.Style = (Style) ReportStyles.CellStyle;
                            row.Cells.Add(e);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Data rows are appended after any template rows that remain.
                rowGroup.Rows.Add(row);
            }
        }


        /// <summary>
        /// Lagrer informasjonen fra MarkerTag til liste av elementene som har dette tagen
        /// </summary>
        /// <param name="runWithMarker"></param>
        protected void CollectMarkerTag(Run runWithMarker)
        {
            try
            {
                // When a marker occurs in several runs, only the first run found is kept, so only
                // that occurrence is replaced. A marker split over two runs matches no pattern.
                MatchCollection matches = markerTagRegex.Matches(runWithMarker.Text);
                foreach (Match match in matches)
                    if (!MarkerDictionary.Keys.Contains(match.Value))
                        MarkerDictionary.Add(match.Value, new MterksRun(match.Value, match.Value, runWithMarker));

                matches = imageTagRegex.Matches(runWithMarker.Text);
                foreach (Match match in matches)
                    if (!MarkerDictionary.Keys.Contains(match.Value))
                        MarkerDictionary.Add(match.Value, new MterksRun(match.Value, match.Value, runWithMarker));

                matches = uiTagRex.Matches(runWithMarker.Text);
                foreach (Match match in matches)
                    if (!MarkerDictionary.Keys.Contains(match.Value))
                        MarkerDictionary.Add(match.Value, new MterksRun(match.Value, match.Value, runWithMarker));
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Lagrer informasjonen fra ImageTaget til liste av elementene som har dette tagen o legger til likt som med Markertag
        /// </summary>
        /// <param name="runWithImage"></param>
        protected void CollectImageTag(Run runWithImage)
        {
            var matches = imageTagRegex.Matches(runWithImage.Text);
            foreach (Match match in matches)
                if (!ImageMarkerDict.Keys.Contains(match.Value))
                    ImageMarkerDict.Add(match.Value, new ImageMarker(runWithImage));
        }

        /// <summary>
        ///  Metoden lagre runtine nokså i UI element listen med inneholdet til heile report templaten rekursivt
        /// </summary>
        /// <param name="runWithMarker"></param>
        protected void CollectUIElementTag(Run runWithMarker)
        {
            try
            {
                MatchCollection matches = uiTagRex.Matches(runWithMarker.Text);
                foreach (Match match in matches)
                    if (!UIElementDict.Keys.Contains(match.Value))
                        UIElementDict.Add(match.Value, new UIElementMarker(runWithMarker));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finns det en paragraf koblet til inneholdet 
        /// </summary>
        /// <param name="dep"></param>
        /// <returns></returns>
        protected Paragraph GetParagraph(DependencyObject dep)
        {
            // Climbs TextElement parents and stops with null at anything else, such as a
            // TextBlock.
            if (dep is Paragraph)
                return dep as Paragraph;
            if (dep is TextElement)
                return GetParagraph(((TextElement) dep).Parent);
            return null;
        }

        /// <summary>
        /// hente TableRow
        /// </summary>
        /// <param name="run"></param>
        /// <returns></returns>
        protected TableRow GetTableRow(Run run)
        {
            // Only the chain Run, Span, Paragraph, TableCell, TableRow is recognised. A run placed
            // directly in the Paragraph yields null.
            if (!(run.Parent is Span)) return null;
            var span = run.Parent as Span;
            if (!(span.Parent is Paragraph)) return null;
            var paragraph = span.Parent as Paragraph;
            if (!(paragraph.Parent is TableCell)) return null;
            var cell = paragraph.Parent as TableCell;
            return cell.Parent as TableRow;
        }

        /// <summary>
        /// Sjekker om tabellen er tom
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        protected bool IsTableEmpty(Table table)
        {
            foreach (var rowGroup in table.RowGroups)
            foreach (var row in rowGroup.Rows)
            foreach (var block in row.Cells)
            foreach (var blok in block.Blocks)
            {
                var para = blok as Paragraph;
                if (para == null) continue;
                foreach (var inLines in para.Inlines)
                {
                    var run = inLines as Run;
                    if (run == null) continue;
                    return string.IsNullOrEmpty(run.Text);
                }
            }

            // A table without any Run counts as empty.
            return true;
        }

        /// <summary>
        /// Rekursive algoritmene for å lagre teksten til eller lagring av tekst eller marker tagene
        /// </summary>
        /// <param name="inlineCollection"></param>
        protected virtual void ProcessInLineCollection(InlineCollection inlineCollection)
        {
            foreach (var inline in inlineCollection)
            {
                if (inline is Run)
                {
                    var run = (Run) inline;
                    // Runs marked as subscript or superscript get an explicit baseline and 70% of
                    // their size, e.g. 12 becomes 8.4. This happens on every AnalizeReport call,
                    // so a second call shrinks them again (8.4 becomes 5.88).
                    if (IsFontIndexForPrintChange)
                    {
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

                    if (run.Text.Contains(Resource1.MRK) || run.Text.Contains(Resource1.IMG) ||
                        run.Text.Contains(Resource1.UIE))
                    {
                        // Every marker kind is also collected as a text marker, so the indexer and
                        // RemoveRowByMarker accept image and UI keys too.
                        CollectMarkerTag(run);
                    }

                    if (run.Text.Contains(Resource1.IMG))
                    {
                        CollectImageTag(run);
                    }

                    if (run.Text.Contains(Resource1.UIE))
                    {
                        CollectUIElementTag(run);
                    }
                }
                else
                {
                    // Bold, Italic, Underline and Hyperlink derive from Span and are searched
                    // here. Other inlines are not searched.
                    if (inline is Span)
                        ProcessInLineCollection(((Span) inline).Inlines);
                }
            }
        }

        /// <summary>
        /// Rekursive algoritmene for å lagre teksten til eller lagring av tekst eller marker tagene med et object for fleksibilitet
        /// </summary>
        /// <param name="inlineCollection"></param>
        protected virtual void ProcessInLineCollection(InlineCollection inlineCollection, object page)
        {
        }

        #region PRIVATE_METHODS

        /// <summary>
        /// Mer informasjon rekursivt i tabelldata
        /// </summary>
        /// <param name="c"></param>
        /// <param name="paragrpahStyle"></param>
        /// <param name="tableStyle"></param>
        /// <param name="cellStyle"></param>
        private void CollectBlockInformations(Block c, Style paragrpahStyle, Style tableStyle, Style cellStyle)
        {
            // Only paragraphs and tables are searched. Other block types, such as lists and
            // sections, are skipped along with any markers inside them.
            if (c is Paragraph)
            {
                var paragraph = c as Paragraph;
                paragraph.Style = paragrpahStyle;
                ProcessInLineCollection(paragraph.Inlines);
                return;
            }

            if (!(c is Table)) return;
            var table = c as Table;
            table.Style = tableStyle;
            foreach (var row in table.RowGroups)
            foreach (var rowValue in row.Rows)
            foreach (var cell in rowValue.Cells)
            {
                cell.BorderThickness = new Thickness(0.3);
            }

            table.BorderThickness = new Thickness(0.3);
            foreach (var row in table.RowGroups)
            foreach (var rowValue in row.Rows)
            foreach (var cell in rowValue.Cells)
            {
                // In WPF a locally set BorderThickness outranks a style setter, so the 0.3 border
                // stays whatever cellStyle sets.
                cell.Style = cellStyle;
                foreach (var block1 in cell.Blocks)
                    CollectBlockInformations(block1, paragrpahStyle, tableStyle, cellStyle);
            }
        }

        /// <summary>
        /// Lagrer teksten til level 1 i rapport for alle elementer som har den tex
        /// </summary>
        /// <param name="c">Paragraf eller tabellen i neste rekursjon av blokken som lagres fra templaten</param>
        private void CollectBlockInformations(Block c)
        {
            if (c is Paragraph)
            {
                ProcessInLineCollection((c as Paragraph).Inlines);
                return;
            }

            if (!(c is Table)) return;
            var table = c as Table;
            foreach (var row in table.RowGroups)
            foreach (var rowValue in row.Rows)
            foreach (var cell in rowValue.Cells)
            {
                cell.BorderThickness = new Thickness(0.3);
            }

            table.BorderThickness = new Thickness(0.3);
            // The recursion reaches tables nested inside cells.
            foreach (var rowGroup in table.RowGroups)
            foreach (var rowValue in rowGroup.Rows)
            foreach (var cell in rowValue.Cells)
            foreach (var block1 in cell.Blocks)
                CollectBlockInformations(block1);
        }

        #endregion

        /// <summary>
        /// Et UI element som skal settes inn der markeren ligger
        /// </summary>
        internal class UIElementMarker
        {
            protected UIElement element;
            protected UIElement control;
            protected Table elementTable;
            private Run textRun;

            public UIElement Element
            {
                get { return element; }
                set { element = value; }
            }

            public Table ElementTable
            {
                get { return elementTable; }
                set { elementTable = value; }
            }

            public UIElement Control
            {
                get { return control; }
                set { control = value; }
            }

            public Run TextRun
            {
                get { return textRun; }
                set { textRun = value; }
            }

            public UIElementMarker(Run run)
            {
                textRun = run;
            }

            protected Paragraph GetParagraph(DependencyObject dep)
            {
                if (dep is Paragraph)
                    return dep as Paragraph;
                if (dep is TextElement)
                    return GetParagraph(((TextElement) dep).Parent);
                return null;
            }

            /// <summary>
            /// Bytter markeren med UI elementet
            /// </summary>
            public void Process()
            {
                if (textRun == null) return;
                try
                {
                    var paragraph = GetParagraph(textRun);
                    if (paragraph == null) return;
                    // The marker text is removed before the Control check, so a UI marker with no
                    // control set is still erased from the document. The control is appended at
                    // the end of the paragraph, not at the marker's position.
                    var rest = Regex.Replace(textRun.Text, Resource1.UIRegex, string.Empty);
                    if (rest.Length > 0) { textRun.Text = rest; textRun = null; }
                    else if (!RemoveRun()) return;
                    if (Control == null) return;
                    // Adding a UIElement to Inlines wraps it in an InlineUIContainer.
                    paragraph.Inlines.Add(Control);
                }
                catch (ArgumentException)
                {
                }
            }

            protected void AddControl(Paragraph paragraph)
            {
                paragraph.Inlines.Add(Control);
                Control = null;
            }

            /// <summary>
            /// Tar vekk runnen med markeren fra foreldren sin
            /// </summary>
            public bool RemoveRun()
            {
                // Only a run whose parent is a Span, TextBlock or Paragraph can be removed.
                // Otherwise false is returned and the marker stays in the text.
                if (TextRun.Parent is Span)
                    (TextRun.Parent as Span).Inlines.Remove(TextRun);
                else if (TextRun.Parent is TextBlock)
                    (TextRun.Parent as TextBlock).Inlines.Remove(TextRun);
                else if (TextRun.Parent is Paragraph)
                    (TextRun.Parent as Paragraph).Inlines.Remove(TextRun);
                else
                    return false;

                // Cleared so a second Process returns at the first check and adds the control only
                // once.
                TextRun = null;
                return true;
            }
        }

        /// <summary>
        /// Et bilde som skal settes inn der markeren ligger
        /// </summary>
        internal class ImageMarker
        {
            public double Size { get; set; }

            public Image Image { get; set; }

            private Figure ImageFigure { get; set; }

            private Run TextRun { get; set; }

            public ImageMarker(Run run)
            {
                Size = 200;
                TextRun = run;
            }

            /// <summary>
            /// Bytter markeren med bildet
            /// </summary>
            public void Process()
            {
                // A marker whose image was never set is left as it is, so its marker text stays in
                // the document.
                if (Image == null) return;
                if (TextRun == null)
                {
                    if (!(ImageFigure.Parent is Paragraph)) return;
                    var figureParagraph = ImageFigure.Parent as Paragraph;
                    figureParagraph.Inlines.Remove(ImageFigure);
                    AddImage(figureParagraph);
                    return;
                }

                var paragraph = GetParagraph(TextRun);
                if (paragraph == null) return;
                var rest = Regex.Replace(TextRun.Text, Resource1.ImageRegex, string.Empty);
                if (rest.Length > 0) { TextRun.Text = rest; TextRun = null; }
                else if (!RemoveRun()) return;
                // The image is appended at the end of the paragraph once the marker is gone.
                AddImage(paragraph);
            }

            protected bool RemoveRun()
            {
                if (TextRun.Parent is Span)
                    (TextRun.Parent as Span).Inlines.Remove(TextRun);
                else if (TextRun.Parent is TextBlock)
                    (TextRun.Parent as TextBlock).Inlines.Remove(TextRun);
                else if (TextRun.Parent is Paragraph)
                    (TextRun.Parent as Paragraph).Inlines.Remove(TextRun);
                else
                    return false;

                TextRun = null;
                return true;
            }

            protected void AddImage(Paragraph paragraph)
            {
                paragraph.Inlines.Add(Image);
                // Cleared so a repeated Process returns at the Image check instead of inserting
                // the same Image again.
                Image = null;
            }

            protected Paragraph GetParagraph(DependencyObject dep)
            {
                if (dep is Paragraph)
                    return dep as Paragraph;
                if (dep is TextElement)
                    return GetParagraph(((TextElement) dep).Parent);
                return null;
            }
        }

        /// <summary>
        /// En tekst som skal erstatte markeren i runnen
        /// </summary>
        internal class MterksRun
        {
            private readonly Run textRun;

            public string Key { get; set; }

            public string Text { get; set; }

            public Run TextRun
            {
                get { return textRun; }
            }

            /// <summary>
            /// Text starts equal to the key, so a marker with no text set is replaced by itself and
            /// stays visible.
            /// </summary>
            public MterksRun(string key, string text, Run run)
            {
                Key = key;
                Text = text;
                textRun = run;
            }

            /// <summary>
            /// Bytter markeren med teksten. Tekst med flere linjer legges til paragrafen linje for linje
            /// </summary>
            public void Process()
            {
                if (textRun == null) return;
                try
                {
                    if (Text != null)
                    {
                        // Only Environment.NewLine ("\r\n" on Windows) splits lines. A lone "\n"
                        // stays inside one line, and the text goes through the single-line replace
                        // below.
                        var lines = Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                        if (lines.Count() > 1)
                        {
                            // Multi-line text expects the marker run to sit in a Paragraph,
                            // directly or through one Span.
                            var paragraph = textRun.Parent as Paragraph ?? (textRun.Parent as Span)?.Parent as Paragraph;
                            if (paragraph == null) return;
                            // Multi-line text does not go where the marker stood. The marker is
                            // cut from its run, and every line is appended at the end of the
                            // paragraph, each followed by a LineBreak. With Text "A" +
                            // Environment.NewLine + "B", the paragraph gains Run A, LineBreak, Run
                            // B, LineBreak.
                            textRun.Text = textRun.Text.Replace(Key, string.Empty);
                            for (var i = 0; i < lines.Count(); i++)
                            {
                                var parts = lines[i].Split(new[] { "UNDERLINE_SEPARATOR" }, StringSplitOptions.None);
                                Inline inline;
                                // A line that does not split stays plain, two points smaller than
                                // the marker run. A line that splits keeps only its second part,
                                // bold and underlined at the marker's own size.
                                if (parts.Count() <= 1)
                                {
                                    inline = new Run(lines[i]);
                                    inline.FontFamily = textRun.FontFamily;
                                    inline.FontSize = textRun.FontSize - 2;
                                }
                                else
                                {
                                    inline = new Underline(new Bold(new Run(parts[1])));
                                    inline.FontFamily = textRun.FontFamily;
                                    inline.FontSize = textRun.FontSize;
                                }

                                paragraph.Inlines.Add(inline);
                                paragraph.Inlines.Add(new LineBreak());
                            }

                            return;
                        }
                    }

                    // Key now follows the inserted text, so a later call replaces what was
                    // inserted, because the original marker is already gone from the run. A null
                    // Text removes the marker, since String.Replace treats a null new value as
                    // empty.
                    textRun.Text = textRun.Text.Replace(Key, Text);
                    Key = Text;
                }
                catch (ArgumentException)
                {
                }
            }
        }
    }
}
