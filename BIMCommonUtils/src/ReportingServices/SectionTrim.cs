/*
 * Removes delimited sections and a fixed markup fragment from a list of text lines, editing the
 * list in place. For each marker string, GetLinesToTrim finds every line containing it;
 * CalculateTrimmerIndexes then looks backward for the nearest "<{{" and forward for the nearest
 * "}}>", storing their rows and columns in the public properties, and TrimLinesContent cuts
 * everything between them. After all markers are handled, RemoveRedundantStrings strips
 * ReduntantPatternString together with the text that follows it. The row and column properties act
 * as shared state between these steps, and they keep the last match's values after a call.
 */
using System;
using System.Collections.Generic;

namespace BIMCommonUtils.ReportingServices
{
    public class SectionTrim
    {
        /// <summary>
        /// Row and the trimmer properties are overwritten for each matching line, so after
        /// GetTrimmedLines they describe only the last section processed.
        /// </summary>
        public Nullable<int> Row { get; set; }
        public Nullable<int> ColumnIndexTrimerStart { get; set; }
        public Nullable<int> ColumnIndexTrimerEnd { get; set; }
        public Nullable<int> RowIndexTrimerStart { get; set; }
        public Nullable<int> RowIndexTrimerEnd { get; set; }
        public string ReduntantPatternString { get; set; }

        private string Start = "<{{";
        private string End   = "}}>";

        public SectionTrim()
        {
            Row = null;
            ColumnIndexTrimerStart = null;
            ColumnIndexTrimerEnd = null;
            RowIndexTrimerStart = null;
            RowIndexTrimerEnd = null;
            ReduntantPatternString = null;

            Start = "<{{";
            End = "}}>";
            // The whole value is searched for as one literal substring, not as a list of separate
            // patterns.
            ReduntantPatternString = "<tr [%. <td [%. <td . <p . <span [%. <span . <br/>";
        }
        /// <summary>
        /// Returns the same list instance it was given, after every marker and then the redundant
        /// pattern have been removed from it.
        /// </summary>
        public List<string> GetTrimmedLines(List<string> lines, List<string> toRemoveSections)
        {
            foreach (var s in toRemoveSections)
            {
                GetLinesToTrim(s, lines);
            }
            RemoveRedundantStrings(ReduntantPatternString, lines);

            return lines;
        }

        /// <summary>
        /// The scan keeps going after a trim, so later lines holding the same marker are handled
        /// too; lines already emptied no longer match.
        /// </summary>
        private void GetLinesToTrim(string toRemoveString, List<string> lines)
        {
            var line = String.Empty;
            for (var i = 0; i < lines.Count; i++)
            {
                line = lines[i];
                if (!line.Contains(toRemoveString))
                    continue;

                Row = i;
                // The row indexes are reset so that a delimiter missing for this match makes
                // TrimLinesContent do nothing, instead of reusing the previous match's rows.
                RowIndexTrimerStart = null;
                RowIndexTrimerEnd = null;
                CalculateTrimmerIndexes(Row.Value, lines);
                TrimLinesContent(lines);
            }

        }
        /// <summary>
        /// Trimming only happens when both delimiters were found; otherwise the lines are left as
        /// they are.
        /// </summary>
        private void TrimLinesContent(List<string> lines)
        {
            if (RowIndexTrimerStart != null && RowIndexTrimerEnd != null)
            {
                for (var i = RowIndexTrimerStart.Value; i <= RowIndexTrimerEnd; i++)
                {
                    // When both delimiters sit on one row, only this branch runs, cutting from the
                    // start delimiter through the end delimiter.
                    if (i == RowIndexTrimerStart)
                    {
                        // For example, "x<{{ABC}}>y" gives a start column of 1 and an end column
                        // of 7, so cutEnd is 10 and "<{{ABC}}>" is cut, leaving "xy". If "}}>"
                        // comes before "<{{" on that row, the cut runs from "<{{" to the end of
                        // the line.
                        var cutEnd = i == RowIndexTrimerEnd && ColumnIndexTrimerEnd.Value >= ColumnIndexTrimerStart.Value
                            ? ColumnIndexTrimerEnd.Value + End.Length
                            : lines[i].Length;
                        // String.Replace removes every occurrence of the cut text in the line, not
                        // only the occurrence at the start column.
                        lines[i] = lines[i].Replace(lines[i].Substring(ColumnIndexTrimerStart.Value,
                            cutEnd - ColumnIndexTrimerStart.Value), String.Empty);
                        continue;
                    }
                    if (i == RowIndexTrimerEnd)
                    {
                        // On the closing row, everything from column 0 through the "}}>" delimiter
                        // is removed.
                        lines[i] = lines[i].Replace(lines[i].Substring(
                            0,
                            ColumnIndexTrimerEnd.Value + End.Length)
                            , String.Empty);
                        continue;
                    }
                    // Rows that lie fully between the delimiters are emptied rather than removed,
                    // so the list keeps its count and indexes.
                    lines[i] = String.Empty;
                }
            }
        }
        /// <summary>
        /// The match may run past the pattern, ending at a '%' (kept in the cut), just before a
        /// '&lt;', or at the end of the line; in that last case the next line is trimmed up to its
        /// first '%'.
        /// </summary>
        public void RemoveRedundantStrings(string textToRemove, List<string> lines)
        {
            var currentPatternStringIndex = 0;
            var endIndexOfPatternToTrim = 0;
            var currentLine = String.Empty;
            var continueNextLine = false;
            var startIndexOfPatternToTrim = 0;

            for (var j = 0; j < lines.Count; j++)
            {
                currentLine = lines[j];
                if (continueNextLine)
                {
                    continueNextLine = false;
                    var indexEndOfElement = currentLine.IndexOf('%');
                    startIndexOfPatternToTrim = 0;
                    // The scan walks back from the '%' to the nearest space after column 0; if it
                    // finds none, the cut starts at column 0.
                    for (var indexFirstClosingTag = indexEndOfElement; indexFirstClosingTag > 0; indexFirstClosingTag--)
                    {
                        if (currentLine[indexFirstClosingTag] != ' ') continue;
                        startIndexOfPatternToTrim = indexFirstClosingTag;
                        break;
                    }
                    if (indexEndOfElement >= 0)
                        lines[j] = currentLine.Replace(currentLine.Substring(startIndexOfPatternToTrim,
                            indexEndOfElement - startIndexOfPatternToTrim + 1), String.Empty);
                    // desse modo, a variável currentLine deve ser atualizada
                    // pois esse método opera que todas as strings da lista será atualizada e não tem retorno
                    currentLine = lines[j];
                }

                if (currentLine.Contains(textToRemove))
                {
                    currentPatternStringIndex = currentLine.IndexOf(textToRemove);
                    endIndexOfPatternToTrim = currentPatternStringIndex + textToRemove.Length - 1;
                    // saindo do primeiro caracter dessa "tag"
                    for (var i = currentPatternStringIndex + textToRemove.Length; i < currentLine.Length; i++)
                    {
                        // estabelecer pattern, até onde deverá se estender a remoção....
                        if (currentLine[i] == '%')
                        {
                            endIndexOfPatternToTrim = i;
                            break;
                        }
                        // caso não tenha percentual, esse retorno deverá parar antes de onde começa o próximo
                        if (currentLine[i] == '<')
                        {
                            endIndexOfPatternToTrim = i - 1;
                            break;
                        }
                        // If the line ends before a '%' or '<' is reached, the rest of the line is
                        // cut and the flag carries the removal over to the next line only.
                        if (i == currentLine.Length - 1)
                        {
                            endIndexOfPatternToTrim = i;
                            continueNextLine = true;
                            break;
                        }

                    }

                    // For example, for a line of "ab", the pattern, then " x%y", the cut is the
                    // pattern plus " x%", which leaves "aby".
                    lines[j] = currentLine.Replace(currentLine.Substring(currentPatternStringIndex, endIndexOfPatternToTrim - currentPatternStringIndex + 1), String.Empty);
                }
            }
        }

        private void CalculateTrimmerIndexes(Int32 firstLineIndex, List<string> lines)
        {
            var line = String.Empty;

            // Both searches include the marker's own row, so delimiters on that same line are
            // found.
            for (var i = firstLineIndex; i >= 0; i--) // localiza o start
            {
                line = lines[i];
                if (!line.Contains(Start))
                    continue;

                RowIndexTrimerStart = i;
                ColumnIndexTrimerStart = line.IndexOf(Start);
                break;

            }

            for (var i = firstLineIndex; i < lines.Count; i++) // localiza o end
            {
                line = lines[i];
                if (!line.Contains(End))
                    continue;

                RowIndexTrimerEnd = i;
                ColumnIndexTrimerEnd = line.IndexOf(End);
                break;
            }
        }
    }
}
