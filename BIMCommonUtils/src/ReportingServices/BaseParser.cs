/*
 * Rewrites an MHTML report stream and saves the result under a random file name in a given folder.
 * Parse splits the text into parts at the boundary lines and tags each part as HTML or image. In
 * the part with the most lines it joins quoted-printable soft breaks, swaps each tag key for the
 * value set through the indexer, and wraps the lines again. It then replaces image parts whose
 * names match keys in imagesToReplace with base64 of the supplied streams. The callers must fill
 * reportTags, imagesToReplace and toRemoveSections before calling Parse, which rebuilds parts and
 * reportTagsFound on each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;

namespace BIMCommonUtils.ReportingServices
{
    /// <summary>
    /// Parse is protected, so a derived class drives it after filling the shared collections. Tag
    /// values go in through the string indexer, so each one passes through ConvertPolishSigns
    /// before it is stored.
    /// </summary>
    public class BaseParser : IParserParameters
    {
        #region Public methods

        /// <summary>
        /// This method takes the following parameters that you need to provide:
        /// </summary>
        /// <param name="reportStream">
        /// This is a representation of the downloaded report from the SQL reporting server and this stream is the result of the Execute method being run.
        /// In short you need to create a Stream object and pass it to this method:
        /// var stream = client.Execute(executionID, "MHTML", out fileExtension, out mimeType, out encoding, out deviceInfo, out warnings, out streamIds);
        /// </param>
        /// <param name="destinationFolder">
        /// Being F.ex. @ "c:\\test"
        /// </param>
        /// <returns><c>Full path to the file being created</c></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string Parse(Stream reportStream, string destinationFolder)
        {
            // i numbers the parts. Part 0 collects every line read before the first boundary, such
            // as the message headers.
            string line = string.Empty;
            StreamReader reader = new StreamReader(reportStream);
            int i = 0;
            ReportPart currentReportPart = new ReportPart(i);
            string currentBlockBoundary = string.Empty;
            // Clearing parts lets one instance parse several reports. A parts list left from an
            // earlier call would otherwise be written out again.
            parts.Clear();

            // ReadLine strips the line terminators, so the output newlines come from WriteLine
            // further down and not from the input.
            while ((line = reader.ReadLine()) != null)
            {
                #region
                // If we hit the boundary definition, remember the boundary.
                if (currentBlockBoundary == string.Empty && line.StartsWith(this.boundaryDefinition))
                {
                    // Only the first line starting with boundaryDefinition is used, because
                    // currentBlockBoundary must still be empty. The marker text is removed from
                    // that line and the rest is kept.
                    currentBlockBoundary = line.Replace(this.boundaryDefinition, string.Empty);
                    // Drops the final character of what remains and puts the fixed string from
                    // FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7078) in front. The result is compared
                    // for exact equality with each following line.
                    currentBlockBoundary = string.Concat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7078), currentBlockBoundary.Substring(0, currentBlockBoundary.Length - 1));
                }
                #endregion
                #region
                // A boundary starts a new part
                if (line == currentBlockBoundary)
                {
                    parts.Add(currentReportPart);
                    currentReportPart = new ReportPart(++i);
                }
                #endregion
                #region
                // Mark the kind of content held by the part
                if (line == this.qpEncoding)
                {
                    // Both checks need the whole line to equal the marker. A part with no such
                    // line keeps the PartType it was given by its constructor.
                    currentReportPart.PartType = ReportPart.PartTypeEnum.HTML;
                }
                if (line == this.base64Encoding)
                {
                    currentReportPart.PartType = ReportPart.PartTypeEnum.IMAGE;
                }
                #endregion
                #region
                // Remember the names of the images
                if (line.Contains(this.contentLocation))
                {
                    // The image name is everything after the last '/'. For example,
                    // "x/y/chart.png" gives "chart.png", and a line with no '/' gives the whole
                    // line. The png test runs first, so a line containing both the png and jpg
                    // extensions is recorded as png.
                    int nameStart = line.LastIndexOf('/') + 1;
                    if (line.Contains(this.fileExtension_png))
                    {
                        currentReportPart.ImageName_png = line.Substring(nameStart, line.Length - nameStart);
                    }
                    else if (line.Contains(this.fileExtension_jpg))
                    {
                        currentReportPart.ImageName_jpg = line.Substring(nameStart, line.Length - nameStart);
                    }
                    else if (line.Contains(this.fileExtension_gif))
                    {
                        currentReportPart.ImageName_gif = line.Substring(nameStart, line.Length - nameStart);
                    }
                }
                #endregion
                // Every line is kept, including boundary, marker and Content-Location lines. This
                // keeps the written file line for line the same as the input, apart from the
                // edited parts.
                currentReportPart.Lines.Add(line);
            }

            // The last part has no closing boundary to trigger it, so it is added here.
            parts.Add(currentReportPart);
            // Closing the reader also ends the caller's stream, which cannot be read again after
            // Parse.
            reader.Close();
            reportStream.Close();

            #region Data multiline read
            // Join the quoted printable lines of the largest part
            string mergedLine = string.Empty;
            string joinedLine = string.Empty;
            List<string> currentBlock = new List<string>();
            // Only the part with the most lines is edited for tags. If two parts tie, the earlier
            // one is taken. HasMostLines works out the maximum again for each part it tests.
            ReportPart largestPart = parts.First(HasMostLines);

            foreach (string partLine in largestPart.Lines)
            {
                // An empty line is added at once, even while a join is pending. It therefore lands
                // before the joined line it interrupts.
                if (string.IsNullOrEmpty(partLine))
                {
                    currentBlock.Add(partLine);
                    continue;
                }

                // A line that does not end with quotedPrintableEnding closes any pending join. For
                // example, "abc" followed by the ending, then "def", become the single entry
                // "abcdef".
                if (!partLine.EndsWith(this.quotedPrintableEnding))
                {
                    if (mergedLine == string.Empty)
                    {
                        currentBlock.Add(partLine);
                    }
                    else
                    {
                        // A joined line takes a single entry in currentBlock, so tag keys split
                        // across soft breaks in the input can be found.
                        joinedLine = string.Concat(mergedLine, partLine);
                        currentBlock.Add(joinedLine);
                        mergedLine = string.Empty;
                        joinedLine = string.Empty;
                    }
                    continue;
                }

                // EndsWith has already passed, so the last occurrence of the ending is found and
                // the text before it is kept.
                int endingIndex = partLine.LastIndexOf(this.quotedPrintableEnding);
                if (endingIndex > -1)
                {
                    mergedLine = string.Concat(mergedLine, partLine.Substring(0, endingIndex));
                }
                // Appends the final character of the line unless that character on its own equals
                // quotedPrintableEnding.
                mergedLine = string.Concat(mergedLine, partLine[partLine.Length - 1].ToString().Replace(this.quotedPrintableEnding, string.Empty));
            }
            // Flushes a join that was still open when the part ran out of lines, so its text is
            // not lost.
            if (mergedLine != string.Empty)
            {
                currentBlock.Add(mergedLine);
            }
            #endregion

            // Clean the reportTag dictionary
            reportTagsFound.Clear();
            // Records, for every tag key, the indexes in currentBlock of the lines that contain
            // it. A key that appears nowhere gets an empty list. Keys come from a dictionary, so
            // the Add calls never meet a duplicate.
            foreach (string tag in reportTags.Keys)
            {
                List<int> placesWhereFound = new List<int>();
                for (int index = 0; index < currentBlock.Count; index++)
                {
                    if (currentBlock[index].Contains(tag))
                    {
                        placesWhereFound.Add(index);
                    }
                }
                reportTagsFound.Add(tag, placesWhereFound);
            }

            // The return value of GetTrimmedLines is discarded, so only changes it makes to the
            // currentBlock list itself reach the output.
            SectionTrim sectionTrim = new SectionTrim();
            sectionTrim.GetTrimmedLines(currentBlock, toRemoveSections);

            // Solve
            foreach (string kr in reportTags.Keys)
            {
                // A tag whose value is empty is skipped and its key text stays in the report. A
                // value stored as null passes this check, and String.Replace with a null new value
                // removes the key.
                if (this[kr] != string.Empty)
                {
                    if (reportTagsFound.ContainsKey(kr))
                    {
                        List<int> placesWhereFound = reportTagsFound[kr];
                        foreach (int index in placesWhereFound)
                        {
                            // Only the lines recorded for this key are touched. A key can be
                            // replaced several times in one line, since Replace changes every
                            // occurrence in it.
                            currentBlock[index] = currentBlock[index].Replace(kr, this[kr]);
                        }
                    }
                }
            }

            #region
            // Wrap the lines again into quoted printable lines
            largestPart.Lines.Clear();
            // Wraps every entry of currentBlock back into lines of at most
            // quotedPrintableCharacterCount characters, the ending included. The result replaces
            // the old content of largestPart.
            foreach (string blockLine in currentBlock)
            {
                // numberOfLines is used only to spot empty entries. Those are written as one empty
                // line and never reach the chunk loop.
                int numberOfLines = (int)Math.Ceiling((double)blockLine.Length / this.quotedPrintableCharacterCount);
                int start = 0;

                if (numberOfLines == 0)
                {
                    largestPart.Lines.Add(string.Empty);
                    continue;
                }

                int lengthLeft = blockLine.Length;
                while (lengthLeft > 0)
                {
                    string nextLinesToRead;
                    // With a count of 76, a long line is cut into chunks of 75 characters, or 73
                    // or 74 when "=3D" would straddle the cut. Each chunk except the last gets the
                    // ending. A 160-character line gives 75 characters plus the ending, 75 plus
                    // the ending, then 10. A line of exactly 76 characters is not above the count,
                    // so it is written whole.
                    if (lengthLeft > this.quotedPrintableCharacterCount)
                    {
                        // Never split an encoded "=3D" across two lines: when an "=3D" would cross
                        // the end of the chunk, the chunk stops before it so the
                        // sequence starts the next line. Otherwise 75 characters are taken (with a
                        // limit of 76), leaving room for the soft-break ending.
                        if (blockLine[start + this.quotedPrintableCharacterCount - 3] == '=' &&
                            blockLine[start + this.quotedPrintableCharacterCount - 2] == '3' &&
                            blockLine[start + this.quotedPrintableCharacterCount - 1] == 'D')
                        {
                            nextLinesToRead = blockLine.Substring(start, this.quotedPrintableCharacterCount - 3);
                        }
                        else if (blockLine[start + this.quotedPrintableCharacterCount - 2] == '=' &&
                            blockLine[start + this.quotedPrintableCharacterCount - 1] == '3' &&
                            blockLine[start + this.quotedPrintableCharacterCount] == 'D')
                        {
                            nextLinesToRead = blockLine.Substring(start, this.quotedPrintableCharacterCount - 2);
                        }
                        else
                        {
                            nextLinesToRead = blockLine.Substring(start, this.quotedPrintableCharacterCount - 1);
                        }
                    }
                    else
                    {
                        // The final chunk is the rest of the line, which may be up to the full
                        // count long.
                        nextLinesToRead = blockLine.Substring(start, lengthLeft);
                    }

                    // The last piece is written without the ending, so only real splits carry a
                    // soft break.
                    if (nextLinesToRead.Length == lengthLeft)
                    {
                        largestPart.Lines.Add(nextLinesToRead);
                        break;
                    }

                    // lengthLeft and start move by the chunk length, not by a fixed count, because
                    // a chunk can be 73, 74 or 75 characters.
                    largestPart.Lines.Add(string.Concat(nextLinesToRead, this.quotedPrintableEnding));
                    lengthLeft -= nextLinesToRead.Length;
                    start += nextLinesToRead.Length;
                }
            }
            #endregion

            #region
            // Replace the images with the ones provided
            foreach (ReportPart part in parts)
            {
                // Each part is checked for one image kind, in the order png, jpg, gif. A part
                // whose name matches no key in imagesToReplace keeps its original lines.
                if (part.ImageName_png != null)
                {
                    foreach (KeyValuePair<string, Stream> image in imagesToReplace)
                    {
                        if (part.ImageName_png == image.Key)
                        {
                            // Keeps the first five lines of the part, which start with the
                            // boundary and header lines, and drops the old data. A matched part
                            // must hold at least five lines, or RemoveRange throws
                            // ArgumentException.
                            part.Lines.RemoveRange(5, part.Lines.Count - 5);
                            // The png and jpg data is written as one long base64 line, followed by
                            // an empty line that ends the part.
                            part.Lines.Add(ImageBase64Conversion(image.Value));
                            part.Lines.Add(string.Empty);
                            break;
                        }
                    }
                }
                else if (part.ImageName_jpg != null)
                {
                    foreach (KeyValuePair<string, Stream> image in imagesToReplace)
                    {
                        if (part.ImageName_jpg == image.Key)
                        {
                            part.Lines.RemoveRange(5, part.Lines.Count - 5);
                            part.Lines.Add(ImageBase64Conversion(image.Value));
                            part.Lines.Add(string.Empty);
                            break;
                        }
                    }
                }
                else if (part.ImageName_gif != null)
                {
                    foreach (KeyValuePair<string, Stream> image in imagesToReplace)
                    {
                        if (part.ImageName_gif == image.Key)
                        {
                            string imageLine = string.Empty;
                            int position = 0;
                            // Unlike png and jpg, gif data is cut into lines of
                            // quotedPrintableCharacterCount characters.
                            part.Lines.RemoveRange(5, part.Lines.Count - 5);
                            string imageData = ImageBase64Conversion(image.Value);
                            while (position < imageData.Length)
                            {
                                // Stops once the rest fits into one line. With 200 characters and
                                // a count of 76, the lines are 76, 76 and 48. With 152 characters,
                                // the second line takes the last 76 and the loop ends.
                                if (position + this.quotedPrintableCharacterCount >= imageData.Length)
                                {
                                    imageLine = imageData.Substring(position, imageData.Length - position);
                                    part.Lines.Add(imageLine);
                                    break;
                                }
                                imageLine = imageData.Substring(position, this.quotedPrintableCharacterCount);
                                position += this.quotedPrintableCharacterCount;
                                part.Lines.Add(imageLine);
                            }
                            // An empty line closes the image data before the next boundary line.
                            part.Lines.Add(string.Empty);
                            break;
                        }
                    }
                }
            }
            #endregion

            #region
            // Write all the parts to a new file
            string fileName = Path.Combine(destinationFolder, Path.GetRandomFileName());
            // Path.GetRandomFileName returns a name of eight characters, a dot and three
            // characters. Cutting the last four characters removes the random extension, and the
            // string from FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7086) is appended in its place.
            fileName = string.Concat(fileName.Substring(0, fileName.Length - 4), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7086));
            // Writes the lines of each part in the order they were read, so the boundaries and
            // headers come out where they stood.
            TextWriter writer = new StreamWriter(fileName);
            foreach (ReportPart part in parts)
            {
                foreach (string partLine in part.Lines)
                {
                    writer.WriteLine(partLine);
                }
            }
            writer.Close();
            #endregion

            // Returns the full path of the file just written. The caller owns it afterwards.
            return fileName;
        }

        /// <summary>
        /// Returns the whole stream as a base64 string. It sets Position to 0 first, so a stream
        /// that was already read is used from its start, and it needs a seekable stream with a
        /// known Length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ImageBase64Conversion(Stream inFile)
        {
            string dataString;
            inFile.Position = 0;
            byte[] binaryData = new byte[inFile.Length];
            inFile.Read(binaryData, 0, (int)inFile.Length);

            // The buffer size is four thirds of the byte count, rounded up to a multiple of 4. For
            // 10 bytes, 13.33 truncates to 13, which is padded to 16, the exact base64 length of
            // 10 bytes. An empty stream gives a zero-length array and an empty string.
            long length = (long)(1.3333333333333333 * binaryData.Length);
            if (length % 4 != 0)
            {
                length += 4 - length % 4;
            }
            char[] charArray = new char[length];
            try
            {
                // ToBase64CharArray throws ArgumentOutOfRangeException if the array is too small
                // for the output. Both caught cases show a warning box and return an empty string,
                // so the image part then gets an empty data line.
                Convert.ToBase64CharArray(binaryData, 0, binaryData.Length, charArray, 0);
            }
            catch (ArgumentNullException)
            {
                MessageBox.Show(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7098), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7152), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                dataString = string.Empty;
                return dataString;
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7190), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7254), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                dataString = string.Empty;
                return dataString;
            }
            // The whole char array is appended, so the string length equals the computed buffer
            // length.
            var builder = new StringBuilder();
            builder.Append(charArray);
            dataString = builder.ToString();
            return dataString;
        }
        #endregion
        #region Public properties
        /// <summary>
        /// Casting the tags with a unique string 
        /// </summary>
        public string this[string key]
        {
            // Reading a key that was never set returns an empty string, not an exception. Parse
            // relies on this when it skips tags with empty values.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                string ret = string.Empty;
                if (reportTags.ContainsKey(key))
                {
                    ret = reportTags[key];
                }
                return ret;
            }

            // Setting a key adds it or overwrites the stored value. Either way, the value is
            // converted by ConvertPolishSigns first, so reading it back returns the converted
            // text.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (reportTags.Keys.Contains(key))
                {
                    reportTags[key] = this.ConvertPolishSigns(value);
                }
                else
                {
                    reportTags.Add(key, this.ConvertPolishSigns(value));
                }
            }
        }
        #endregion
        /// <summary>
        /// Convert polish signs to standasd c!
        /// </summary>
        /// <param name="value">text to convert</param>
        /// <returns>text without strange characters</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ConvertPolishSigns(string value)
        {
            // Null and empty input come back unchanged. A null value therefore stays null in
            // reportTags.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Pairs are applied in list order, so a later pair also sees the text produced by
            // earlier ones. A pair whose key is absent leaves the value as it is.
            foreach (KeyValuePair<string, string> pair in polishSigns)
            {
                if (value.Contains(pair.Key))
                {
                    value = value.Replace(pair.Key, pair.Value);
                }
            }
            return value;
        }
        /// <summary>
        /// Creates empty collections and loads the fixed marker strings compared in Parse. Each
        /// instance has its own state, and no Parse call has run yet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BaseParser()
        {
            #region
            reportTags = new Dictionary<string, string>();
            reportTagsFound = new Dictionary<string, List<int>>();
            imagesToReplace = new Dictionary<string, Stream>();
            toRemoveSections = new List<string>();
            markerTagRegex = new Regex(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(5956));
            qpEncoding = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6002);
            base64Encoding = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6092);
            boundaryDefinition = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6162);
            contentLocation = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6252);
            fileExtension_png = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6290);
            fileExtension_jpg = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6302);
            fileExtension_gif = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6314);
            enableLineMergingFlag = true;
            quotedPrintableEnding = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6326);
            // The quoted-printable line width is used both to rewrap the HTML part and to split
            // gif data.
            quotedPrintableCharacterCount = 76;
            parts = new List<ReportPart>();
            // polishSigns is a list of pairs, so the replacements run in exactly the order they
            // are added here.
            polishSigns = new List<KeyValuePair<string, string>>();
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6332), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6338)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6354), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6360)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6376), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6382)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6398), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6404)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6420), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6426)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6442), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6448)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6464), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6470)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6486), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6492)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6508), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6514)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6530), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6536)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6552), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6558)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6578), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6584)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6604), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6610)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6626), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6632)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6648), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6654)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6670), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6676)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6692), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6698)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6714), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6720)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6736), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6742)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6762), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6768)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6788), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6794)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6814), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6820)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6840), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6846)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6866), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6872)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6890), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6896)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6914), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6920)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6938), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6944)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6960), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6966)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6984), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6990)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7008), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7014)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7030), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7036)));
            polishSigns.Add(new KeyValuePair<string, string>(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7054), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7060)));
            #endregion
        }
        #region Private methods
        /// <summary>
        /// Compares one part's count with the highest count over all parts. Several parts can
        /// satisfy it when they tie.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool HasMostLines(ReportPart part)
        {
            return part.Lines.Count == parts.Max(GetLineCount);
        }
        /// <summary>
        /// Static helper passed to Max, so the count is read through one method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int GetLineCount(ReportPart part)
        {
            return part.Lines.Count;
        }
        #endregion
        #region Declaration block
        /// <summary>
        /// Maps each tag key to the text that replaces it in the edited part. Keys are set and read
        /// through the indexer.
        /// </summary>
        protected Dictionary<string, string> reportTags;
        /// <summary>
        /// Holds the tag to line-index map built by the last Parse. The indexes point into the
        /// joined lines, not into the lines as read.
        /// </summary>
        protected Dictionary<string, List<int>> reportTagsFound;
        /// <summary>
        /// Maps an image name, as taken after the last '/' of a Content-Location line, to the
        /// stream whose bytes replace that image.
        /// </summary>
        protected Dictionary<string, Stream> imagesToReplace;
        /// <summary>
        /// Handed unchanged to SectionTrim.GetTrimmedLines during Parse.
        /// </summary>
        protected List<string> toRemoveSections;
        protected Regex markerTagRegex;
        protected string qpEncoding;
        protected string base64Encoding;
        protected string boundaryDefinition;
        protected string contentLocation;
        protected string fileExtension_png;
        protected string fileExtension_jpg;
        protected string fileExtension_gif;
        /// <summary>
        /// Set to true in the constructor.
        /// </summary>
        protected bool enableLineMergingFlag;
        protected string quotedPrintableEnding;
        protected int quotedPrintableCharacterCount;
        /// <summary>
        /// The report split at its boundaries. It is cleared and refilled by each Parse call.
        /// </summary>
        protected List<ReportPart> parts;
        private List<KeyValuePair<string, string>> polishSigns;
        #endregion

        /// <summary>
        /// Replaces one text with another in every entry of a given list of lines. It edits the
        /// list in place, so the list is shared with whoever passed it in.
        /// </summary>
        internal class TextReplacement
        {
            private string oldText;
            private string newText;
            private List<string> block;

            public string OldText
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return oldText; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { oldText = value; }
            }

            public string NewText
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return newText; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { newText = value; }
            }

            /// <summary>
            /// Stores a reference to the block, not a copy. Apply later changes the caller's list.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TextReplacement(string oldText, string newText, List<string> block)
            {
                this.oldText = oldText;
                this.newText = newText;
                this.block = block;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Apply()
            {
                // A null block makes Apply do nothing.
                if (block == null)
                {
                    return;
                }
                // String.Replace throws ArgumentNullException, a kind of ArgumentException, when
                // OldText is null, and ArgumentException when it is empty. Both are swallowed. If
                // a failure occurs partway through, the lines already changed keep their new text.
                try
                {
                    for (int index = 0; index < block.Count; index++)
                    {
                        block[index] = block[index].Replace(OldText, NewText);
                    }
                }
                catch (ArgumentException)
                {
                }
            }
        }
    }
}
