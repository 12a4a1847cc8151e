namespace BIMCommonUtils
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    public class Utils
    {
        public const string CountName = "Count";

        #region Resources
        /// <summary>
        /// Gets a <see cref="Stream"/> for an embedded resource with the given name from a specified <see cref="Assembly"/>, if the resource exsits.
        /// </summary>
        /// <param name="assembly">The assembly which contains the resource. If <see langword="null"/>, the executing assembly is used.</param>
        /// <param name="resourceName">The resource name.</param>
        /// <returns>
        /// A <see cref="Stream"/> that represents the specified resource, if it exist; otherwise, <see langword="null"/>.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Stream GetResourceStream(Assembly assembly, string resourceName)
        {
            if (assembly == null)
            {
                assembly = Assembly.GetExecutingAssembly();
            }

            if (assembly.GetManifestResourceNames().Contains(resourceName) == false)
            {
                return null;
            }

            return assembly.GetManifestResourceStream(resourceName);
        }

        /// <summary>
        /// Gets the file's byte content from the emmbeded resources in a given <see cref="Assembly"/>.
        /// </summary>
        /// <param name="assembly">The assembly that represents the given resource.</param>
        /// <param name="fileName">The file name (include extension).</param>
        /// <returns>
        /// An array of the raw bytes that represents the file, if the file exsits; otherwise, <see langword="null"/>.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] GetResourceFile(Assembly assembly, string fileName)
        {
            var stream = GetResourceStream(assembly, fileName);
            if (stream == null)
            {
                return null;
            }

            var length = stream.Length > int.MaxValue ? int.MaxValue : (int)stream.Length;
            var buffer = new byte[length];

            stream.Position = 0;
            stream.Read(buffer, 0, length);

            return buffer;
        }

        /// <summary>
        /// Validates that a given path is a valid file path in an existing directory and that its file name is not too long.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        /// A value of <see langword="true"/> if the path is a valid file path; otherwise, a value of <see langword="false"/>.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected static bool IsFilePathValid(string path)
        {
            var result = false;

            try
            {
                if (string.IsNullOrEmpty(path) == true || System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)) == false)
                {
                    result = false;
                }
                else
                {
                    var fileName = System.IO.Path.GetFileName(path);

                    // Path length restriction and other trivial restrictions.
                    if (string.IsNullOrEmpty(fileName) == true || fileName.Length >= 261 || fileName[0] == ' ' || fileName[0] == '.' ||
                        fileName[fileName.Length - 1] == ' ' || fileName[fileName.Length - 1] == '.')
                    {
                        result = false;
                    }
                    else
                    {
                        // System.IO.Path restrictions
                        result = true;
                        var invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
                        var characters = fileName.ToCharArray();

                        for (int j = 0; j < characters.Length && result == true; j++)
                        {
                            // File name cannot contain any character used for invalid file names.
                            for (int k = 0; k < invalidFileNameChars.Length && result == true; k++)
                            {
                                result = characters[j] != invalidFileNameChars[k];
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.Fail(exception.ToString());
                result = false;
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Tries to write a byte array to a file in disk.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="bytes">The bytes.</param>
        /// <returns>
        /// A value of <see langword="true"/> if the array has been writen to disk; otherwise, a value of <see langword="false"/>.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool TryWrite(string path, byte[] bytes)
        {
            bool result = false;

            try
            {
                if (IsFilePathValid(path) == false || bytes == null)
                {
                    Debug.Assert(false);
                    result = false;
                }
                else
                {
                    File.WriteAllBytes(path, bytes);
                    result = true;
                }
            }
            catch (Exception exception)
            {
                Debug.Fail(exception.ToString());
                result = false;
            }

            return result;
        }

        #region Serialization
        /// <summary>
        /// Provides a way to deserialize the list of <see cref="string"/>.
        /// </summary>
        /// <param name="info">Represents the exception object being deserialized.</param>
        /// <param name="context">Represents the context.</param>
        /// <param name="name">The string's name used to identify when serializing and deserializing tham.</param>
        /// <param name="items">The list of <see cref="string"/> to deserialize.</param>
        /// <returns>
        /// The number of deserialized items.
        /// </returns>
        /// <remarks>
        /// The name is the one used to serialize the string array though the <see cref="Serialize(SerializationInfo, StreamingContext, string, IList)"/> method.
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int Deserialize(SerializationInfo info, StreamingContext context, string name, IList items)
        {
            var binding = new BinaryFormatter(null, context) { Binder = new SavedTypesBinder(info.ObjectType) };
            int count = (int)info.GetValue(name + CountName, typeof(int));
            if (count > 0)
            {
                for (int index = 0; index < count; index++)
                {
                    var text = (string)info.GetValue(name + index, typeof(string));

                    using (var stream = new MemoryStream())
                    {
                        if (text.Length > 0)
                        {
                            var data = System.Convert.FromBase64String(text);
                            stream.Write(data, 0, data.Length);
                            stream.Position = 0;
                            var item = binding.Deserialize(stream);
                            items.Add(item);
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Provides a way to serialize the list of <see cref="string"/>.
        /// </summary>
        /// <param name="info">Represents the exception object being serialized.</param>
        /// <param name="context">Represents the context.</param>
        /// <param name="name">The list's name used to identify when serializing and deserializing tham.</param>
        /// <param name="items">The list to serialize.</param>
        /// <returns>
        /// The number of serialized items.
        /// </returns>
        /// <remarks>
        /// The name is the one used to serialize the string array though the <see cref="Deserialize(SerializationInfo, StreamingContext, string, IList)"/> method.
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int Serialize(SerializationInfo info, StreamingContext context, string name, IList items)
        {
            var binding = new BinaryFormatter(null, context);
            info.AddValue(name + CountName, items.Count);
            int count = 0;
            foreach (var item in items)
            {
                string text = null;
                using (var stream = new MemoryStream())
                {
                    binding.Serialize(stream, item);
                    var data = stream.ToArray();
                    text = System.Convert.ToBase64String(data);
                }

                info.AddValue(name + count, text);
                count++;
            }

            return count;
        }

        /// <summary>
        /// Serializes a <see cref="object"/> using <see cref="Base64"/> encoding for the underlying data.
        /// </summary>
        /// <param name="info">Represents the exception object being serialized.</param>
        /// <param name="context">Represents the context.</param>
        /// <param name="name">The list's name used to identify when serializing and deserializing tham.</param>
        /// <param name="item">The object to serialize. An empty value is stored if it is <see langword="null"/>.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Serialize(SerializationInfo info, StreamingContext context, string name, object item)
        {
            string text = null;
            if (item == null)
            {
                text = string.Empty;
            }
            else
            {
                var binding = new BinaryFormatter(null, context);
                using (var stream = new MemoryStream())
                {
                    binding.Serialize(stream, item);
                    var data = stream.ToArray();
                    text = System.Convert.ToBase64String(data);
                }
            }

            info.AddValue(name, text);
        }

        /// <summary>
        /// Deserializes a <see cref="object"/>, which has been previously serialized using <see cref="Base64"/> encoding for the underlying data.
        /// </summary>
        /// <param name="info">Represents the exception object being deserialized.</param>
        /// <param name="context">Represents the context.</param>
        /// <param name="name">The list's name used to identify when serializing and deserializing tham.</param>
        /// <returns>
        /// The deserialized object.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static object Deserialize(SerializationInfo info, StreamingContext context, string name)
        {
            var binding = new BinaryFormatter(null, context) { Binder = new SavedTypesBinder(info.ObjectType) };
            var text = (string)info.GetValue(name, typeof(string));
            object item = null;
            using (var stream = new MemoryStream())
            {
                var data = System.Convert.FromBase64String(text);
                if (data.Length > 0)
                {
                    stream.Write(data, 0, data.Length);
                    stream.Position = 0;
                    item = binding.Deserialize(stream);
                }
                else
                {
                    item = null;
                }
            }

            return item;
        }
        #endregion
    }
}
