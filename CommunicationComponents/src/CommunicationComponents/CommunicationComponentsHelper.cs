/*
 * Static helpers that turn files, strings and objects into Base64 text and back, optionally
 * passing the bytes through GZip on the way. File contents are read whole into memory and either
 * Base64-encoded directly (Serialize/DeSerialize) or GZip-compressed and then Base64-encoded
 * (CompressFile/Compress). The reverse path decodes Base64 and inflates through the byte-array
 * Decompress overload, which the other Decompress variants and DecompressFile all call. XML object
 * serialization goes through XmlSerializer over UTF-8 bytes. Beyond these, there are small
 * query-string and delimiter utilities, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Documents;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
#pragma warning disable
namespace CommunicationComponents
{
    /// <summary>
    /// Summary description for CommunicationComponentsHelper.
    /// </summary>
    public class CommunicationComponentsHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Serialize(string fileName)
        {
            string alteredFile = null;
            using (FileStream fs = new FileStream(fileName, FileMode.Open))
            {
                // The buffer is sized from the stream length and filled in one Read, so the whole
                // file is held in memory at once.
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, (int)fs.Length);
                // Base64 maps every 3 bytes to 4 characters, so a 6-byte file yields an
                // 8-character string.
                alteredFile = Convert.ToBase64String(buffer);
            }
            return alteredFile;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeSerialize(String fileName, String serializedFile)
        {
            // File.Create creates the target or truncates an existing one before the Base64 text
            // is decoded, so a FormatException from bad input leaves an empty file behind.
            using (FileStream f = File.Create(fileName))
            {
                byte[] buffer = Convert.FromBase64String(serializedFile);
                f.Write(buffer, 0, buffer.Length);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string QueryStringRandomizer()
        {
            string isvalue = "";
            try { 
                // The seed is the current millisecond (0 to 999), so two calls within the same
                // millisecond return the same value; Next(1, int.MaxValue) gives 1 up to
                // int.MaxValue - 1.
                Random r = new Random(DateTime.Now.Millisecond);
                isvalue = "v=" + r.Next(1,int.MaxValue).ToString();
            }
            catch {
                // Any failure falls back to the fixed token so callers always get a "v=" pair.
                isvalue = "v=1";
            }
            return isvalue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CultureInfo GetCurrentCultureUI()
        {
            // A culture set on the resources wins; otherwise the thread's UI culture is used.
            return Properties.Resources.Culture ?? Thread.CurrentThread.CurrentUICulture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCultureInfoQueryString()
        {
            // For example, an en-US UI culture gives "cul=en-US".
            return "cul=" + GetCurrentCultureUI().ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsBase64String(string str)
        {
            bool val = false;
            try
            {
                // The result is true only when Convert.FromBase64String accepts the text; null or
                // malformed input throws and is reported as false.
                MemoryStream ms = new MemoryStream(Convert.FromBase64String(str));
                val = true;
            }
            catch
            {
                val = false;
            }
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string base64Encode(string data)
        {
            string result = null;
            // Null data throws inside the try and is returned as null, the same as any encoding
            // failure; for example "hi" encodes to "aGk=".
            try
            {
                byte[] encodedDataAsBytes = new byte[data.Length];
                encodedDataAsBytes = System.Text.Encoding.UTF8.GetBytes(data);
                result = Convert.ToBase64String(encodedDataAsBytes);
            }
            catch
            {
                result = null;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string base64Decode(string data)
        {
            try
            {
                // The decoder first counts the characters so the char array can be sized exactly
                // before decoding; malformed Base64 or null input returns null instead of
                // throwing.
                System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                System.Text.Decoder utf8Decode = encoder.GetDecoder();
                byte[] todecode_byte = Convert.FromBase64String(data);
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
                char[] decoded_char = new char[charCount];
                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
                string result = new String(decoded_char);
                return result;
            }
            catch
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CompressFile(string fileName)
        {
            string strRet = null;
            using (FileStream fs = new FileStream(fileName, FileMode.Open))
            {
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, (int)fs.Length);
                // The result is Base64 text of the GZip bytes, which Decompress(string, string)
                // turns back into a file.
                strRet = Compress(buffer);
            }
            return strRet;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Compress(byte[] buffer)
        {
            MemoryStream memoryStreamForCompress = null;
            GZipStream deflateStreamForCompress = null;
            byte[] bufferForCompress = null;
            {
                memoryStreamForCompress = new MemoryStream();
                // leaveOpen is true so the memory stream survives disposal of the GZipStream;
                // disposing flushes the GZip trailer, so the stream is read only after this block
                // ends.
                using (deflateStreamForCompress = new GZipStream(memoryStreamForCompress, CompressionMode.Compress, true))
                {
                    deflateStreamForCompress.Write(buffer, 0, buffer.Length);
                }
                // Writing left the position at the end, so it is rewound before copying the
                // compressed bytes out.
                memoryStreamForCompress.Position = 0;
                new MemoryStream();
                bufferForCompress = new byte[memoryStreamForCompress.Length];
                memoryStreamForCompress.Read(bufferForCompress, 0, bufferForCompress.Length);
                return Convert.ToBase64String(bufferForCompress);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Compress(string text)
        {
            // UTF-8 is used here and in Decompress(string), so the two round-trip any string.
            byte[] buffer = Encoding.UTF8.GetBytes(text);
            return Compress(buffer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Decompress(string compressedText)
        {
            // Reverses Compress(string): Base64 to GZip bytes, inflate, then UTF-8 to text.
            byte[] gZipBuffer = Convert.FromBase64String(compressedText);
            return Encoding.UTF8.GetString(Decompress(gZipBuffer));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Decompress(byte[] gzBuffer)
        {
            using (MemoryStream msDec = new MemoryStream())
            {
                // The input is copied into a memory stream and rewound below so GZipStream reads
                // it from the start.
                msDec.Write(gzBuffer, 0, gzBuffer.Length);
                List<byte> mem = new List<byte>();
                byte[] aux1 = new byte[256];
                int read = 0;
                int total_read = 0;
                msDec.Position = 0;
                using (GZipStream Deco = new GZipStream(msDec, CompressionMode.Decompress))
                {
                    // Reads up to 128 bytes per call and appends them to the list until Read
                    // returns 0 at end of stream; the list grows as needed, so output size is not
                    // limited by the buffer.
                    while ((read = Deco.Read(aux1, 0, 128)) > 0)
                    {
                        for (int i = 0; i < read; i++)
                            mem.Add(aux1[i]);
                        total_read += read;
                    }
                }
                return mem.ToArray();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Decompress(string targetFileName, string serializedFile)
        {
            // Expects the Base64 form produced by CompressFile or Compress, not raw GZip bytes.
            using (FileStream f = File.Create(targetFileName))
            {
                byte[] gzBuffer = Convert.FromBase64String(serializedFile);
                byte[] buffer = Decompress(gzBuffer);
                f.Write(buffer, 0, buffer.Length);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Decompress(string targetFileName, byte[] gzBuffer)
        {
            using (FileStream f = File.Create(targetFileName))
            {
                byte[] buffer = Decompress(gzBuffer);
                f.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Unlike Decompress(string, string), the source file must hold raw GZip bytes rather than
        /// Base64 text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] DecompressFile(string sourceFileName)
        {
            byte[] buffer = null;
            using (FileStream fs = new FileStream(sourceFileName, FileMode.Open))
            {
                buffer = new byte[fs.Length];
                fs.Read(buffer, 0, (int)fs.Length);
                return Decompress(buffer);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Utf8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetString(characters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] StringToUtf8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(pXmlString);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SerializeObject<T>(T obj)
        {
            // Any serialization failure is swallowed and returned as string.Empty.
            try
            {
                string xmlString = null;
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(typeof(T));
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                xs.Serialize(xmlTextWriter, obj);
                memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
                // ToArray copies the stream's whole contents regardless of its current position.
                xmlString = Utf8ByteArrayToString(memoryStream.ToArray());
                return xmlString;
            }
            catch
            {
                return string.Empty;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DeserializeObject<T>(string xml)
        {
            // Unlike SerializeObject, errors here are not caught and propagate to the caller.
            XmlSerializer xs = new XmlSerializer(typeof(T));
            MemoryStream memoryStream = new MemoryStream(StringToUtf8ByteArray(xml));
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            return (T)xs.Deserialize(memoryStream);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string StringArrayToDelimitedString(string[] inArr, string delimiter)
        {
            // A null array gives null; for example {"a","b"} with "," gives "a,b".
            if (inArr != null)
                return string.Join(delimiter, inArr);
            else
                return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] DelimitedStringToStringArray(string inStr, string delimiter)
        {
            // StringSplitOptions.None keeps empty entries, so "a,,b" split on "," gives
            // {"a","","b"} and joining it back restores the original string.
            if (inStr != null)
                return inStr.Split(new string[] { delimiter }, StringSplitOptions.None);
            else
                return null;
        }
    }
}
