/*
 * Cuts marked sections out of a list of text lines in place. For each search text, each line
 * containing it becomes an anchor: the nearest "%[" at or above it and the nearest "]%" at or
 * below it are found and stored in the row and column properties. Trim then cuts the span between
 * those two markers. After all search texts, a cleanup pass strips a pattern plus the text after
 * it, up to a '%', a '<' or the line end. The index properties are shared state, so GiveIndexes
 * must run before Trim for each anchor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BIMCommonUtils.ReportingServices
{
    public class SectionTrim
    {
        /// <summary>
        /// Row of the latest line found to contain a search text; it is passed to GiveIndexes as
        /// the start of both marker searches.
        /// </summary>
        public int? Row { get; set; }
        /// <summary>
        /// Positions of the "%[" and "]%" markers around the current anchor. A row value stays null
        /// when its marker is not found, and Trim then does nothing.
        /// </summary>
        public int? ColumnIndexTrimerStart { get; set; }
        public int? ColumnIndexTrimerEnd { get; set; }
        public int? RowIndexTrimerStart { get; set; }
        public int? RowIndexTrimerEnd { get; set; }
        public string ReduntantPatternString { get; set; }
        private string TrimerStart = "%[";
        private string TrimerEnd = "]%";
        public SectionTrim() 
        {
            ReduntantPatternString = "<//td>";
            RowIndexTrimerStart = null;
            RowIndexTrimerEnd = null;
            ColumnIndexTrimerEnd = null;
            Row = null;
            ColumnIndexTrimerStart = null;
            ColumnIndexTrimerEnd = null;
        }
        /// <summary>
        /// Changes and returns the same list. Search texts are handled in order, and the cleanup
        /// runs once at the end, so it sees the already trimmed lines.
        /// </summary>
        public List<string> GetTrimmedLines(List<string> lines, List<string> toRemoveSections)
        {

            foreach (var removable in toRemoveSections)
            {

                TrimLine(removable, lines);
            }

            RemoveRedundantStrings(ReduntantPatternString, lines);


            return lines;
        }

        private void TrimLine(string removable, List<string> lines)
        {
            var srt = string.Empty;
            // Rows are checked in order while Trim edits them, so rows already emptied by a cut no
            // longer match later.
            for (int i = 0; i < lines.Count; i++)
            {

                srt = lines[i];
                if (srt.Contains(removable))
                {
                    Row = i;

                    // Resetting the rows here stops a missing marker from reusing positions left
                    // over from an earlier anchor.
                    RowIndexTrimerStart = null;
                    RowIndexTrimerEnd = null;
                    GiveIndexes(Row.Value, lines);
                    Trim(lines);
                }
            }

        }
        private void Trim(List<string> lines)
        {
            //Trim  Start
            if (RowIndexTrimerStart != null && RowIndexTrimerEnd != null)
            {
                // Rows strictly between the marker rows are emptied rather than removed, so the
                // list length and later row indexes stay the same.
                for (int i = RowIndexTrimerStart.Value; i <= RowIndexTrimerEnd.Value; i++)
                {

                    if (i == RowIndexTrimerStart.Value)
                    {
                        // Keeps the text before "%[" on the start row. If both markers sit on one
                        // row, only this branch runs, so that row is cut from "%[" through "]%".
                        var cutEnd = i == RowIndexTrimerEnd.Value && ColumnIndexTrimerEnd.Value >= ColumnIndexTrimerStart.Value
                            ? ColumnIndexTrimerEnd.Value + TrimerEnd.Length : lines[i].Length;
                        lines[i] = lines[i].Replace(lines[i].Substring(ColumnIndexTrimerStart.Value, cutEnd - ColumnIndexTrimerStart.Value), string.Empty);
                    }
                    else if (i == RowIndexTrimerEnd.Value)
                    {
                        // Cuts from the row start through the end of "]%", so "ab]%cd" becomes
                        // "cd".
                        lines[i] = lines[i].Replace(lines[i].Substring(0, ColumnIndexTrimerEnd.Value + TrimerEnd.Length), string.Empty);
                    }
                    else { lines[i] = string.Empty; }

                }
            }
            //Trim End
        }
        /// <summary>
        /// Only the first occurrence of the pattern on a line is located. When a removal runs to
        /// the line end, the next line also loses text before its first '%'.
        /// </summary>
        public void RemoveRedundantStrings(string textToRemove, List<string> lines)
        {
            int indexRemoveStart = 0;
            int indexRemoveEnd = 0;
                        string toLookString = string.Empty;
            var hasWaitsToRemoveMore = false;
            var indexRemoveToStart = 0;
            for (int l = 0; l < lines.Count; l++)
            {
                toLookString = lines[l];
                // Walks back from the first '%' to the nearest space (index 0 is never checked)
                // and removes from there up to, not including, the '%'. For example, "ab cd%]"
                // becomes "ab%]"; a line with no '%' is left unchanged.
                if (hasWaitsToRemoveMore)
                {
                    hasWaitsToRemoveMore = false;
                    var index = toLookString.IndexOf('%');
                    var i = index;
                    indexRemoveToStart = 0;
                    for (; i > 0; i--)
                    {
                        if (toLookString[i] == ' ')
                        {
                            indexRemoveToStart = i;
                            break;
                        }
                    }
                    if (indexRemoveToStart < index)
                        lines[l] = toLookString.Replace(toLookString.Substring(indexRemoveToStart, index - indexRemoveToStart), string.Empty);
                    // Reloads the line so the pattern check below sees the shortened text.
                    toLookString = lines[l];
                }
                if (toLookString.Contains(textToRemove))
                {
                    indexRemoveStart = toLookString.IndexOf(textToRemove);

                    var i = indexRemoveStart + textToRemove.Length;
                    // The end starts at the pattern's last character, so a pattern at the very end
                    // of a line is removed alone, without flagging the next line.
                    indexRemoveEnd = i - 1;
                    // With "<//td>", the line "x<//td>ab%y" stops at the '%', so "<//td>ab%" is
                    // removed and "xy" is left.
                    for (; i < toLookString.Length; i++)
                    {
                        if (toLookString[i] == '%')
                        {
                            indexRemoveEnd = i;                           
                            break;
                        }
                        else if (toLookString[i] == '<') // do not remove <
                        {
                            indexRemoveEnd = i - 1;
                            break;
                        }
                        else if (i == toLookString.Length - 1) //last character should also be removed
                        {
                            // Reached only when no '%' or '<' comes first; the tail is removed and
                            // the next line is flagged.
                            indexRemoveEnd = i;
                            hasWaitsToRemoveMore = true;
                            break;                            
                        }
                    }
                    lines[l] = toLookString.Replace(toLookString.Substring(indexRemoveStart, indexRemoveEnd - indexRemoveStart + 1), string.Empty);
                }
            }
            
        }
        /// <summary>
        /// Both searches start at the anchor row itself, so markers on that row count. Each takes
        /// the first marker it meets and leaves the fields unchanged if it finds none.
        /// </summary>
        private void GiveIndexes(int i, List<string> lines)
        {
            var ssss = string.Empty;
            //Go Up
            for (int j = i; j >= 0; j--)
            {
                ssss = lines[j];
                if (ssss.Contains(TrimerStart))
                {
                    RowIndexTrimerStart = j;
                    ColumnIndexTrimerStart = ssss.IndexOf(TrimerStart);
                    break;
                }
            }
            //Go Down
            for (int j = i; j < lines.Count; j++)
            {
                ssss = lines[j];
                if (ssss.Contains(TrimerEnd))
                {
                    RowIndexTrimerEnd = j;
                    ColumnIndexTrimerEnd = ssss.IndexOf(TrimerEnd);
                    break;
                }
            }
        }
    }
}
