/*
 * Tests the XID client's request and response XML by pointing it at a one-shot HTTP listener on
 * the loopback address. CallService starts the listener, lets the test make one client call and
 * returns the body the client posted. Each test then checks both what was sent and what the client
 * parsed from the canned reply.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;
using Fendanex.Services;
using Fendanex.Services.Xid;
using Fendanex.Services.Xid.Models.Responses;
using Xunit;

namespace Ixrerio.Tests
{
    public class XidClientTests
    {
        // Answers one POST on a loopback port with the given XML and hands back the posted body.
        private static string CallService(string replyXml, Action<XidClient> call)
        {
            // Binding to port 0 lets the system pick a free port. The probe is then stopped so
            // HttpListener can take that port, which another process could claim in between.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            try
            {
                // The listener answers on a worker task because the client call below blocks until
                // a reply arrives.
                Task<string> served = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // Disposing the writer closes the response stream, which ends the reply the
                    // client is waiting for.
                    using (var writer = new StreamWriter(context.Response.OutputStream))
                    {
                        writer.Write(replyXml);
                    }
                    return body;
                });
                // The 9 given here is the SubscribingApplication value the tests expect in the
                // posted XML.
                call(new XidClient(new SimpleContextConfiguration(9, "http://127.0.0.1:" + port + "/")));
                // Result waits for the listener task and rethrows any failure of it wrapped in an
                // AggregateException.
                return served.Result;
            }
            finally
            {
                // Closing the listener in finally frees the port even when the client call throws.
                listener.Close();
            }
        }

        [Fact]
        public void UserLookupPostsTheLoginAndReadsTheUserBack()
        {
            XidUserResponse response = null;
            string posted = CallService(
                "<XID status='success'><UserLookup><User userid='42' login='bob@example.com' first_name='Bob' email_authenticated='y'/></UserLookup></XID>",
                client => response = client.UserLookup("bob@example.com"));

            XElement lookup = XElement.Parse(posted).Element("UserLookup");
            Assert.Equal("9", (string)lookup.Attribute("SubscribingApplication"));
            Assert.Equal("bob@example.com", (string)lookup.Element("User").Attribute("login"));
            // A lookup sends the login only, with no user ID.
            Assert.Null(lookup.Element("User").Attribute("userid"));
            Assert.True(response.Success);
            Assert.Null(response.Error);
            // The userid attribute becomes Xid, and y in email_authenticated reads as true.
            Assert.Equal(42, response.User.Xid);
            Assert.Equal("Bob", response.User.FirstName);
            Assert.True(response.User.IsEmailAuthenticated);
        }

        [Fact]
        public void AuthenticateUserReadsTheErrorCodeDaysLeftAndTicket()
        {
            XidAuthenticatedUserResponse response = null;
            string posted = CallService(
                "<XID status='failure' message='XIDPasswordExpiring: Password expires in 7 days'><AuthorizeUser><User userid='5' login='ann' ticket='T-1'/></AuthorizeUser></XID>",
                client => response = client.AuthenticateUser("ann", "secret"));

            XElement user = XElement.Parse(posted).Element("AuthorizeUser").Element("User");
            Assert.Equal("secret", (string)user.Attribute("password"));
            Assert.False(response.Success);
            // The failure message is split at its colon: the prefix gives the error code and the
            // rest is the message. The day count inside the message becomes
            // DaysUntilPasswordExpiration.
            Assert.Equal(XidResponseErrorCode.PasswordExpiring, response.Error.Code);
            Assert.Equal("Password expires in 7 days", response.Error.Message);
            Assert.Equal(7, response.DaysUntilPasswordExpiration);
            // Ticket and user are still read from a failure reply.
            Assert.Equal("T-1", response.Ticket);
            Assert.Equal(5, response.User.Xid);
        }
    }
}
