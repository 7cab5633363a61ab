/*
 * Tests Fendanex.Services.Models. XmlHelper turns an object into an XElement and back. A minimal
 * request and response pair shows how WebServiceRequest builds its XML and how WebServiceResponse
 * reads success and message. Ask supplies the root tag and the contents, and its GetResponse wraps
 * the reply document in Reply.
 */
using System;
using System.Xml.Linq;
using Fendanex.Services.Models;
using Xunit;

namespace Ixrerio.Tests
{
    public class WebServiceModelsTests
    {
        /// <summary>
        /// Public, with public properties, so that XmlSerializer can handle it.
        /// </summary>
        public class Item
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        class Reply : WebServiceResponse
        {
            public Reply(XDocument response) : base("Reply", response) { }
        }

        class Ask : WebServiceRequest
        {
            public Ask() : base("Ask") { }
            protected override XElement GetRequestContents() => new XElement("Query", new XAttribute("id", 5));
            public override WebServiceResponse GetResponse(XDocument response) => new Reply(response);
        }

        [Fact]
        public void SerializesAnObjectAndReadsItBack()
        {
            XElement element = XmlHelper.SerializeObject(new Item { Name = "Nail", Count = 3 });

            Assert.Equal("Item", element.Name.LocalName);
            // The serialized element must carry no xsi namespace declaration.
            Assert.Null(element.Attribute(XNamespace.Xmlns + "xsi"));
            Item back = XmlHelper.DeserializeObject<Item>(element);
            Assert.Equal("Nail", back.Name);
            Assert.Equal(3, back.Count);
        }

        [Fact]
        public void RequestWrapsItsContentUnderTheRootTag()
        {
            XElement root = XElement.Parse(new Ask().ToString(7));

            Assert.Equal("Ask", root.Name.LocalName);
            // The expected authhash is the current day, month, the root tag, then the two-digit
            // year.
            Assert.Equal(string.Format("{0:dd}{0:MM}Ask{0:yy}", DateTime.Now), (string)root.Attribute("authhash"));
            // The argument to ToString appears as SubscribingApplication on the contents element.
            Assert.Equal("7", (string)root.Element("Query").Attribute("SubscribingApplication"));
        }

        /// <summary>
        /// A root status is read without regard to case and wins over the child. Without a root
        /// status, the first child's status counts. No status anywhere means success. A root not
        /// named Reply fails.
        /// </summary>
        [Theory]
        [InlineData("<Reply status='Success' message='ok'/>", true, "ok")]
        [InlineData("<Reply><Body status='failure' message='bad'/></Reply>", false, "bad")]
        [InlineData("<Reply status='success'><Body status='failure'/></Reply>", true, null)]
        [InlineData("<Reply/>", true, null)]
        [InlineData("<Other status='success'/>", false, null)]
        public void ResponseReadsStatusFromRootThenFirstChild(string xml, bool success, string message)
        {
            var reply = new Ask().GetResponse(XDocument.Parse(xml));

            Assert.Equal(success, reply.Success);
            Assert.Equal(message, reply.Message);
        }
    }
}
