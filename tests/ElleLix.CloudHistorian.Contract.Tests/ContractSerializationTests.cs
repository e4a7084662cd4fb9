/*
 * Checks that the Historian contract types survive a DataContractSerializer round trip and are
 * written under their short XML contract names. The helper writes a value once and reads the same
 * bytes twice. The first read loads the bytes as XML, which the test uses to check element names.
 * The second read turns them back into an object, whose members the test compares with what was
 * set.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Linq;
using ElleLix.CloudHistorian.Contract;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.CloudHistorian.Contract.Tests
{
    [TestClass]
    public class ContractSerializationTests
    {
        /// <summary>
        /// Serializes value into a memory stream and rewinds it twice. The first rewind lets
        /// XElement.Load read the whole document. The second lets ReadObject start again at the
        /// root, because the XML load leaves the stream at its end.
        /// </summary>
        private static T RoundTrip<T>(T value, out XElement xml)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                stream.Position = 0;
                xml = XElement.Load(stream);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [TestMethod]
        public void RequestAndResponseTravelUnderTheirContractNames()
        {
            var request = RoundTrip(new QueryTagRequest { QueryHandle = 7, QueryType = 2, StartIndex = 100, TagCount = 50 }, out XElement requestXml);
            Assert.AreEqual(XName.Get("QTLQ", "NCH"), requestXml.Name);
            // The start index 100 on the request is written as element "s" in namespace NCH, so
            // the name on the wire differs from the property name StartIndex.
            Assert.AreEqual("100", requestXml.Element(XName.Get("s", "NCH")).Value);
            Assert.AreEqual(7u, request.QueryHandle);
            Assert.AreEqual((ushort)2, request.QueryType);
            Assert.AreEqual(100u, request.StartIndex);
            Assert.AreEqual(50u, request.TagCount);

            var failed = new TagExtendedPropertyResult { TagName = "Reactor.Temp", ErrorMessage = "unknown tag", Error = new HistorianError { Code = ErrorCode.Failure } };
            var response = RoundTrip(new AddTagExtendedPropertyResponse { FailedResults = new[] { failed }, OperationStatus = TagExtendedPropertyStatus.PartiallySucceeded }, out XElement responseXml);
            Assert.AreEqual(XName.Get("TEPRES", "NCH"), responseXml.Name);
            Assert.AreEqual(TagExtendedPropertyStatus.PartiallySucceeded, response.OperationStatus);
            Assert.AreEqual(1, response.FailedResults.Length);
            Assert.AreEqual("Reactor.Temp", response.FailedResults[0].TagName);
            Assert.AreEqual(ErrorCode.Failure, response.FailedResults[0].Error.Code);
            // ErrorMessage on the response was never set, so it comes back as null, not as an
            // empty string.
            Assert.IsNull(response.ErrorMessage);
        }
    }
}
