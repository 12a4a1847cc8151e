/*
 * Round-trips data through CommunicationComponentsHelper. It covers text compressed to a Base64
 * string, files compressed or serialised to a string and then written to a target file, Base64
 * text encoding, and XML serialisation of objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommunicationComponents;
using Xunit;

namespace LorneLia.Tests
{
    public class CommunicationComponentsHelperTests
    {
        public class Packet
        {
            public string Name { get; set; }
            public int[] Values { get; set; }
        }

        [Fact]
        public void CompressedTextAndFilesComeBackUnchanged()
        {
            // The non-ASCII letters check that encoding survives the trip, and the thousand
            // repeated x give the compressor something to shrink, which the length check below
            // needs.
            string text = "Spundwand żółć " + new string('x', 1000);
            string packed = CommunicationComponentsHelper.Compress(text);

            Assert.True(CommunicationComponentsHelper.IsBase64String(packed));
            Assert.True(Convert.FromBase64String(packed).Length < text.Length);
            Assert.Equal(text, CommunicationComponentsHelper.Decompress(packed));

            // Both temporary files already exist, so writing to the target overwrites it.
            string source = Path.GetTempFileName(), target = Path.GetTempFileName();
            File.WriteAllText(source, text);
            CommunicationComponentsHelper.Decompress(target, CommunicationComponentsHelper.CompressFile(source));
            Assert.Equal(text, File.ReadAllText(target));

            // Serialize reads a source path, and DeSerialize writes its string form to the target
            // path, so the whole content is compared byte for byte.
            CommunicationComponentsHelper.DeSerialize(target, CommunicationComponentsHelper.Serialize(source));
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(target));
        }

        [Fact]
        public void Base64EncodingRoundTripsAndGivesNullForBadInput()
        {
            string encoded = CommunicationComponentsHelper.base64Encode("licence żółć");

            Assert.Equal("licence żółć", CommunicationComponentsHelper.base64Decode(encoded));
            // Bad input is reported by a null result from the encode and decode helpers, not by an
            // exception.
            Assert.Null(CommunicationComponentsHelper.base64Encode(null));
            Assert.Null(CommunicationComponentsHelper.base64Decode("not base64!"));
            Assert.False(CommunicationComponentsHelper.IsBase64String("not base64!"));
        }

        [Fact]
        public void ObjectsSerialiseToXmlAndBack()
        {
            string xml = CommunicationComponentsHelper.SerializeObject(new Packet { Name = "wall", Values = new[] { 1, 2 } });
            Packet packet = CommunicationComponentsHelper.DeserializeObject<Packet>(xml);

            Assert.Equal("wall", packet.Name);
            Assert.Equal(new[] { 1, 2 }, packet.Values);
            // A Dictionary is expected to give an empty string rather than XML or an exception.
            Assert.Equal(string.Empty, CommunicationComponentsHelper.SerializeObject(new Dictionary<string, int>()));
        }
    }
}
