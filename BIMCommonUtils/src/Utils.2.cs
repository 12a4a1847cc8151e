/*
 * Reads embedded resources, writes bytes to disk after a file-name check, and stores objects in a
 * SerializationInfo as Base64 text of their BinaryFormatter bytes. GetResourceFile builds on
 * GetResourceStream, and TryWrite calls IsFilePathValid before writing. Each Serialize must be
 * paired with the matching Deserialize under the same name. A list is stored as a count under name
 * plus ResourceConstants.CountName and one entry under name plus each index. A single object is
 * stored under name alone. Only the Deserialize methods install a SavedTypesBinder, built from the
 * type being deserialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;

namespace BIMCommonUtils
{
    /// <summary>
    /// Summary description for Utils.
    /// </summary>
    public class Utils
    {
        #region Public name strings
        /// <summary>
        /// Name of the element count entry in a hash table.
        /// </summary>
        public const string CountName = "Count";
        #endregion

        #region Public formatting utility methods

        /// <summary>
        /// Return the named resource stream from the given
        /// assembly, or from our executing assembly if none
        /// is given. Return null if there is no such resource.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Stream GetResourceStream(System.Reflection.Assembly assembly, string resourceName)
        {
            // A null assembly falls back to the assembly that holds this code, not the caller's.
            if (assembly == null)
            {
                assembly = Assembly.GetExecutingAssembly();
            }

            string[] names = assembly
              .GetManifestResourceNames();

            // The name must match a full manifest resource name exactly and case-sensitively; a
            // miss returns null instead of a stream.
            if (!names.Contains(resourceName))
                return null;

            return assembly.GetManifestResourceStream(resourceName);
        }

        /// <summary>
        /// Return the content of the named resource file
        /// from the given assembly, or null if it is missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetResourceFile(Assembly assembly, string fileName)
        {
            // A missing resource gives null rather than an empty array.
            Stream stream = GetResourceStream(assembly, fileName);
            bool found = null != stream;

            if (!found)
                return null;

            long n = stream.Length;

            // The buffer is capped at int.MaxValue, so a 5,000,000,000-byte stream yields an
            // int.MaxValue-byte array holding only its first part.
            int nb = (n <= int.MaxValue)
            ? (int)n : int.MaxValue;

            byte[] bytes = new byte[nb];
            // Rewinds so the whole resource is read even if the stream was positioned elsewhere.
            stream.Position = 0;
            stream.Read(bytes, 0, nb);

            return bytes;
        }

        /// <summary>
        /// Accepts a path only when its directory already exists and its file name is 1 to 260
        /// characters long, does not start or end with a space or dot, and contains none of
        /// Path.GetInvalidFileNameChars. Any exception thrown by the path calls yields false; for
        /// example "C:\temp\report." fails on its trailing dot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static bool IsFilePathValid(string path)
        {
            bool valid = false;
            try
            {
                // A path with no directory part, such as a bare file name, gives a directory that
                // does not exist, so it is rejected.
                if (String.IsNullOrEmpty(path)
                  || !Directory.Exists(System.IO.Path.GetDirectoryName(path)))
                {
                    return false;
                }

                string fname = System.IO.Path.GetFileName(path);

                // 261 is the first length rejected, so 260 characters is the longest name
                // accepted.
                if (String.IsNullOrEmpty(fname) || fname.Length >= 261)
                {
                    return false;
                }

                if (fname.Substring(0, 1) == " " || fname.Substring(0, 1) == ".")
                {
                    return false;
                }

                if (fname.Substring(fname.Length - 1) == " " || fname.Substring(fname.Length - 1) == ".")
                {
                    return false;
                }

                char[] invalidfNameChrs = fname.ToCharArray();

                char[] invalid = System.IO.Path.GetInvalidFileNameChars();

                // Each character of the name is compared with each invalid character, and the
                // first hit ends the check.
                foreach (char invalidFileNameChr in invalidfNameChrs)
                {
                    foreach (char invalidChr in invalid)
                    {
                        if (invalidFileNameChr == invalidChr)
                        {
                            // found invalid char in fname
                            return false;
                        }
                    }
                }

                valid = true;
            }
            catch (Exception ea)
            {
                // The exception is discarded; the caller only sees false.
                ea.ToString();
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Returns true only when the path passes IsFilePathValid, bytes is not null, and
        /// File.WriteAllBytes completes, replacing any existing file. Every failure is reported as
        /// false rather than thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean TryWrite(string path, byte[] bytes)
        {

            bool OK = false;

            if (!IsFilePathValid(path) || bytes == null)
            {
                OK = false;
            }
            else
            {
                try
                {
                    File.WriteAllBytes(path, bytes);
                }
                catch (Exception ea)
                {
                    ea.ToString();
                    OK = false;
                    return OK;
                }
                OK = true;
                return OK;
            }
            return OK;
        }
        #endregion // Public utility methods

        #region Serialization utilities
        /// <summary>
        /// Deserialize the dictionary save strings
        /// into the given list of objects,
        /// and return the number of items stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Deserialize(SerializationInfo info,
         StreamingContext context, string name, IList items)
        {
            // The binder is set only when reading; the Serialize methods keep the formatter's
            // default type binding.
            BinaryFormatter formatter = new BinaryFormatter(null, context);
            formatter.Binder = new SavedTypesBinder(info.ObjectType);

            // The count is read first; a missing key makes GetValue throw SerializationException.
            int n = (int)info.GetValue(
              name + ResourceConstants.CountName,
              typeof(int));

            string s;

            for (int i = 0; i < n; ++i)
            {
                // Item keys are name plus the index; for example, name "Walls" gives "Walls0",
                // "Walls1".
                s = (string)info.GetValue(
              name + i,
              typeof(string));

                using (MemoryStream ms = new MemoryStream())
                {
                    byte[] bytes = Convert.FromBase64String(s);

                    // An empty string decodes to zero bytes and adds nothing to items, yet it
                    // still counts in n.
                    if (0 < bytes.Length)
                    {
                        ms.Write(bytes, 0, bytes.Length);

                        // Rewinds after writing so Deserialize reads from the first byte.
                        ms.Position = 0;

                        object o = formatter.Deserialize(ms);

                        items.Add(o);
                    }
                }
            }
            // Returns the stored count, which can exceed the number of items added when some
            // entries were empty.
            return n;
        }

        /// <summary>
        /// Serialize a list of objects into
        /// dictionary save strings and return the number
        /// of items serialized.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Serialize(SerializationInfo info,
          StreamingContext context, string name, IList items)
        {
            BinaryFormatter formatter = new BinaryFormatter(null, context);

            // The count is written before the items so Deserialize knows how many indexed keys to
            // read.
            info.AddValue(name + ResourceConstants.CountName, items.Count);

            int i = 0;

            foreach (Object item in items)
            {
                string s = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    formatter.Serialize(ms, item);
                    byte[] bytes = ms.ToArray();
                    s = Convert.ToBase64String(bytes);
                }
                // Keys must be unique in a SerializationInfo, so serializing two lists under the
                // same name into one info throws.
                info.AddValue(name + i, s);
                ++i;
            }

            return i;
        }

        /// <summary>
        /// Serialize an object into
        /// a dictionary save string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Serialize(SerializationInfo info,
          StreamingContext context, string name, object item)
        {
            BinaryFormatter formatter = null;

            string s = null;

            // A null item is stored as an empty string, which the single-object Deserialize turns
            // back into null.
            if (null == item)
            {
                info.AddValue(name, string.Empty);
                return;
            }

            formatter = new BinaryFormatter(null, context);

            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, item);
                byte[] bytes = ms.ToArray();
                s = Convert.ToBase64String(bytes);
            }

            info.AddValue(name, s);
        }

        /// <summary>
        /// Deserialize a dictionary save string
        /// into an object and return it,
        /// or null if the string holds no data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object Deserialize(SerializationInfo info,
          StreamingContext context, string name)
        {
            BinaryFormatter formatter = new BinaryFormatter(null, context);
            formatter.Binder = new SavedTypesBinder(info.ObjectType);

            // Reads the string written under the same name by the single-object Serialize.
            string s = (string)info.GetValue(name,
              typeof(string));

            object o = null;

            using (MemoryStream ms = new MemoryStream())
            {
                // An empty string decodes to zero bytes, so o stays null.
                byte[] bytes = Convert.FromBase64String(s);

                if (0 < bytes.Length)
                {
                    ms.Write(bytes, 0, bytes.Length);

                    ms.Position = 0;

                    o = formatter.Deserialize(ms);
                }
            }
            return o;
        }
        #endregion
    }
}
