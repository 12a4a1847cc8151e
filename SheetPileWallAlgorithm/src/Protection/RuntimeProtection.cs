/*
 * Loads two embedded resources on first use, decrypts each with Rijndael in CBC mode, and keeps
 * the plaintext in static arrays so later calls skip the work. CheckMarker reads a four-byte index
 * from the decrypted check table and tests the byte at that index in the assembly's own file,
 * which it finds through GetAssemblyLocation and reads once through ReadAllBytes. GetString reads
 * a four-byte length prefix from the decrypted string table and decodes the bytes after it as
 * UTF-16. The static constructor must leave the arrays empty, because an empty array is what
 * starts each lazy load.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using static ObfuscatorRuntime.SheetPileWallAlgorithmHooks;

namespace SheetPileWallAlgorithm.Protection
{
    partial class RuntimeProtection
    {
        /// <summary>
        /// Raw bytes of this assembly's file, loaded once by CheckMarker and then indexed by marker
        /// positions.
        /// </summary>
        static byte[] assemblyFileBytes;
        /// <summary>
        /// Decrypted check table; each entry is a four-byte index into assemblyFileBytes.
        /// </summary>
        static byte[] checkData;
        /// <summary>
        /// Decrypted string table; each entry is a four-byte byte count followed by that many
        /// UTF-16 bytes.
        /// </summary>
        static byte[] stringData;
        static byte[] reservedData;
        static IntPtr primaryHandle;
        static IntPtr secondaryHandle;
        static object cachedNames;
        static int[] offsets;
        static int state;
        static bool initialized;
        static SortedList cache;
        static int counter;
        static long position;

        /// <summary>
        /// Win32 process-memory imports; each returns nonzero on success, and the handles they use
        /// come from OpenProcess and must be released with CloseHandle.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern int WriteProcessMemory(IntPtr process, IntPtr address, [In, Out] byte[] buffer, UInt32 size, out IntPtr bytesWritten);
        [DllImport("kernel32.dll")]
        static extern int ReadProcessMemory(IntPtr process, IntPtr address, [In, Out] byte[] buffer, UInt32 size, out IntPtr bytesRead);
        [DllImport("kernel32.dll")]
        static extern IntPtr OpenProcess(UInt32 desiredAccess, Int32 inheritHandle, UInt32 processId);
        [DllImport("kernel32.dll")]
        static extern Int32 CloseHandle(IntPtr handle);

        /// <summary>
        /// Every array starts empty rather than null, so the Length == 0 tests in CheckMarker and
        /// GetString can run without a null check and load the data on first call.
        /// </summary>
        static RuntimeProtection()
        {
            
            assemblyFileBytes = new byte[] {  };
            checkData = new byte[] {  };
            stringData = new byte[] {  };
            reservedData = new byte[] {  };
            primaryHandle = new System.IntPtr();
            secondaryHandle = new System.IntPtr();
            cachedNames = new string[] {  };
            offsets = new int[] {  };
            state = 1;
            // A parameterless bool constructor yields false.
            initialized = new bool
                (
                );
            cache = new SortedList
                (
                );
            counter = 0;
            position = 0;
        }

        public RuntimeProtection()
        {
            // The new instance is handed to ii, which the using static directive brings in.
            ii(this);
        }

        void Prepare
            (
            )
        {
        }

        /// <summary>
        /// Returns true only when the assembly file byte at the index stored at offset in the check
        /// table equals 128; any lookup failure yields false.
        /// </summary>
        static internal bool CheckMarker(int offset)
        {
            if (checkData.Length == 0)
            {
                // If the resource is absent, GetManifestResourceStream returns null and the
                // BinaryReader constructor throws ArgumentNullException, so the exception reaches
                // the caller and checkData stays empty.
                BinaryReader reader = new BinaryReader
                    (
                        typeof(RuntimeProtection).
                            Assembly.
                            GetManifestResourceStream
                            (
                                "e56e7075-7566-470f-b74e-c31defa5c297"
                            )
                    );

                reader.BaseStream.Position = 0;

                byte[] encrypted = reader.ReadBytes((int)reader.BaseStream.Length);

                // placeholder key and IV
                byte[] key = new byte[32];
                // The IV is 16 bytes to match the Rijndael default block size of 128 bits.
                byte[] iv = new byte[16];

                byte[] token = typeof(RuntimeProtection).
                    Assembly.
                    GetName
                    (
                    ).
                    GetPublicKeyToken
                    (
                    );

                // The token is eight bytes for a signed assembly and empty for an unsigned one, in
                // which case the IV is left as allocated.
                if (token != null && token.Length > 0)
                {
                    // Token bytes fill only the odd IV positions 1 through 15 in order; the even
                    // positions keep their initial value.
                    iv[1] = token[0];
                    iv[3] = token[1];
                    iv[5] = token[2];
                    iv[7] = token[3];
                    iv[9] = token[4];
                    iv[11] = token[5];
                    iv[13] = token[6];
                    iv[15] = token[7];
                }

                RijndaelManaged rijndael = new RijndaelManaged();
                rijndael.Mode = CipherMode.CBC;

                ICryptoTransform decryptor = rijndael.CreateDecryptor(key, iv);
                MemoryStream output = new MemoryStream();
                CryptoStream crypto = new CryptoStream(output, decryptor, CryptoStreamMode.Write);

                crypto.Write(encrypted, 0, encrypted.Length);
                // FlushFinalBlock strips the padding and throws CryptographicException if it is
                // invalid; checkData is then never assigned, so the next call tries the load
                // again.
                crypto.FlushFinalBlock();

                checkData = output.ToArray();

                output.Close();
                crypto.Close();
                reader.Close();
            }

            // The file is read only once, after the table, so each later check is a plain array
            // lookup.
            if (assemblyFileBytes.Length == 0)
            {
                assemblyFileBytes = ReadAllBytes
                    (
                        GetAssemblyLocation
                        (
                            typeof(RuntimeProtection).Assembly
                        ).
                        ToString
                        (
                        )
                    );
            }

            // Stays 0 if the offset read fails, so an out-of-range offset makes the check test the
            // file's first byte.
            int markerIndex = 0;

            try
            {
                byte[] indexBytes = new byte[4];
                
                indexBytes[0] = checkData[offset];
                indexBytes[1] = checkData[offset + 1];
                indexBytes[2] = checkData[offset + 2];
                indexBytes[3] = checkData[offset + 3];

                // BitConverter uses machine byte order; on a little-endian machine, bytes 0x10
                // 0x02 0x00 0x00 give 0x0210 = 528, and the check then tests
                // assemblyFileBytes[528].
                markerIndex = System.BitConverter.
                    ToInt32
                    (
                        indexBytes,
                        0
                    );

            }
            catch
            {
                
            }

            try
            {
                // A negative or too-large index throws here and is caught, so the method falls
                // through to false.
                if
                (
                    assemblyFileBytes[markerIndex] == 128
                )
                {
                    
                    return true;

                }


            }
            catch
            {
                
            }

            return false;
            
        }
        
        /// <summary>
        /// Returns the string stored at offset in the decrypted string table, or "" when its length
        /// or bounds are bad.
        /// </summary>
        internal static string GetString(int offset)
        {
            if (stringData.Length == 0)
            {
                BinaryReader reader = new BinaryReader
                    (
                        typeof(RuntimeProtection).
                            Assembly.
                            GetManifestResourceStream
                            (
                                "f278627f-ee35-4415-8e35-11f728e8496f"
                            )
                    );

                reader.BaseStream.Position = 0;

                byte[] encrypted = reader.ReadBytes((int)reader.BaseStream.Length);

                // placeholder key and IV
                byte[] key = new byte[32];
                byte[] iv = new byte[16];

                byte[] token = typeof(RuntimeProtection).
                    Assembly.
                    GetName
                    (
                    ).
                    GetPublicKeyToken
                    (
                    );

                if (token != null && token.Length > 0)
                {
                    iv[1] = token[0];
                    iv[3] = token[1];
                    iv[5] = token[2];
                    iv[7] = token[3];
                    iv[9] = token[4];
                    iv[11] = token[5];
                    iv[13] = token[6];
                    iv[15] = token[7];
                }

                RijndaelManaged rijndael = new RijndaelManaged();
                rijndael.Mode = CipherMode.CBC;

                ICryptoTransform decryptor = rijndael.CreateDecryptor(key, iv);
                MemoryStream output = new MemoryStream();
                CryptoStream crypto = new CryptoStream(output, decryptor, CryptoStreamMode.Write);

                crypto.Write(encrypted, 0, encrypted.Length);
                crypto.FlushFinalBlock();

                stringData = output.ToArray();

                output.Close();
                crypto.Close();
                reader.Close();
            }

            // This read sits outside the try, so an offset that leaves fewer than four bytes
            // throws to the caller instead of yielding "".
            int length = System.BitConverter.
                ToInt32
                (
                    stringData,
                    offset
                );

            byte[] buffer;

            try
            {
                // A negative length throws here and a length past the table's end throws in
                // Array.Copy; both are caught and give "". With a prefix of 6, six bytes are
                // copied from offset + 4 and decode to three characters.
                buffer = new byte[length];

                Array.Copy(stringData, offset + 4, buffer, 0, length);

                return System.Text.Encoding.Unicode.GetString(buffer, 0, buffer.Length);

            }
            catch
            {
                
            }

            return "";

        }

        /// <summary>
        /// Decodes Base64, then reads the bytes as UTF-16 little-endian: "QQBCAA==" gives 41 00 42
        /// 00, which is "AB". Invalid Base64 throws FormatException to the caller.
        /// </summary>
        internal static string DecodeBase64(string text)
        {
            byte[] bytes;

            bytes = Convert.
                FromBase64String
                (
                    text
                );


            return System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Tries three sources in turn and returns the first path that names an existing file, or
        /// "" if none does; each attempt has its own try, so a failure in one still lets the next
        /// run.
        /// </summary>
        internal static object GetAssemblyLocation(object assembly)
        {
            try
            {
                if (
                            System.IO.
                                File.
                                Exists
                                (
                                    ((Assembly)
                                    assembly).
                                        Location
                                )
                    )
                {
                    return ((Assembly)assembly).Location;
                }
            }
            catch
            {
            }

            try
            {
                if
                (
                        System.IO.
                            File.
                            Exists
                            (
                                ((Assembly)assembly).
                                    GetName
                                    (
                                    ).
                                    CodeBase.
                                    ToString
                                    (
                                    ).
                                    Replace
                                    (
                                        "file:///",
                                        ""
                                    )
                            )
                )
                {
                    return ((Assembly)assembly).
                                            GetName
                                            (
                                            ).
                                            CodeBase.
                                            ToString
                                            (
                                            ).
                                            Replace
                                            (
                                                "file:///",
                                                ""
                                            );
                }
            }
            catch
            {
            }

            try
            {
                // Reads Location through reflection on the runtime type of the object, so it works
                // for any object with a Location property, not only Assembly.
                if
                (
                    System.IO.
                        File.
                        Exists
                        (
                            assembly.
                                GetType
                                (
                                ).
                                GetProperty
                                (
                                    "Location"
                                ).
                                GetValue
                                (
                                    assembly,
                                    new object[] { }
                                ).
                                ToString
                                (
                                )
                        )
                )
                {
                    return assembly.
                            GetType
                            (
                            ).
                            GetProperty
                            (
                                "Location"
                            ).
                            GetValue
                            (
                                assembly,
                                new object[] { }
                            ).
                            ToString
                            (
                            );
                }
            }
            catch
            {
            }

            // FileStream throws ArgumentException on an empty path, so when no location is found
            // the exception surfaces through ReadAllBytes in CheckMarker.
            return "";
        }

        /// <summary>
        /// Opens with FileShare.Read so the file can still be read while the assembly that is
        /// running from it holds it open.
        /// </summary>
        private static byte[] ReadAllBytes(string path)
        {
            
            byte[] contents;

            using
            (
                System.IO.
                    FileStream
                    stream = new System.IO.
                    FileStream
                    (
                        path,
                        FileMode.Open,
                        FileAccess.Read, FileShare.Read
                    )
            )
            {
                int readOffset = 0;
                long streamLength = stream.
                    Length;

                // The cast caps the result at int.MaxValue bytes; the array is sized from the
                // length taken when the stream opens.
                int remaining = (int) streamLength;

                
                contents = new byte[remaining];
                
                // Read may return fewer bytes than asked, so the loop advances the offset and
                // shrinks the remainder until the whole file is in contents.
                while(remaining > 0)
                {
                    
                    int read = stream.
                        Read
                        (
                            contents,
                            readOffset,
                            remaining
                        );

                    readOffset += read;
                    remaining -= read;

                }

            }

            return contents;
        }
        private byte[] GetBlock1(
            )
        {
            return null;
        }
        private byte[] GetBlock2(
            )
        {
            return null;
        }
        private byte[] GetBlock3(
            )
        {
            return null;
        }
        private byte[] GetBlock4(
            )
        {
            return null;
        }
        private byte[] GetBlock5(
            )
        {
            // Both branches return the same two-byte array, so the result is { 1, 2 } whatever the
            // key string holds; GetBlock6 through GetBlock8 follow the same pattern.
            string key     = "{11111-22222-30001-00001}";

            if (key.Length > 0)
            {
            
                return new byte[]{ 1, 2 };

            }
            else
            {
                
                return new byte[]{ 1, 2 };
            }
        }
        private byte[] GetBlock6(
            )
        {
            string key = "{11111-22222-30001-00002}";

            if (key.Length > 0)
            {
        
                return new byte[]{ 1, 2 };
          
            }
            else
            {
                return new byte[]{ 1, 2 };
            }
        }
        /// <summary>
        /// GetBlock7 and GetBlock8 are internal, while the other GetBlock methods are private.
        /// </summary>
        internal byte[] GetBlock7(
            )
        {
            string key = "{11111-22222-40001-00001}";

            if (key.Length > 0)
            {
                
                return new byte[]{ 1, 2 };

            }
            else
            {
                return new byte[]{ 1, 2 };
            }
        }
        internal byte[] GetBlock8(
            )
        {
            string key = "{11111-22222-40001-00002}";

            if (key.Length > 0)
            {
                
                return new byte[]{ 1, 2 };

            }
            else
            {
                return new byte[]{ 1, 2 };
            }
        }
    }
    
}
