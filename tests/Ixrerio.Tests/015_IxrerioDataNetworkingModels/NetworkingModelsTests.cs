/*
 * Checks the networking models through Newtonsoft.Json. A Notification is serialized and read
 * back, and its message must come back as its concrete class. MessageJsonConverter picks a message
 * class from the type fields, whichever letter case the field names use. The static helpers on
 * GetProjectsResponse turn JSON address and date records into address and date objects. Each test
 * builds its input inline and shares no state with the others.
 */
using System;
using Ixrerio.Data.NetworkingModels;
using Newtonsoft.Json;
using Xunit;

namespace Ixrerio.Tests
{
    public class NetworkingModelsTests
    {
        [Fact]
        public void NotificationReadBackGetsTheMessageClassOfItsType()
        {
            // The message is set through its concrete type, and the round trip below must restore
            // ProgramUpdateMessage rather than a base type, so the IsType check is the point of
            // the test.
            var sent = new Notification
            {
                Id = "n1",
                Message = new ProgramUpdateMessage { Title = "Update", Version = "28.1.0", Url = "http://example/notes" }
            };

            var read = JsonConvert.DeserializeObject<Notification>(JsonConvert.SerializeObject(sent));

            var update = Assert.IsType<ProgramUpdateMessage>(read.Message);
            Assert.Equal("28.1.0", update.Version);
            Assert.Equal("http://example/notes", update.Url);
            // Title is never set on the notification itself, yet reading it through INotification
            // gives the title of the message it carries.
            Assert.Equal("Update", ((INotification)read).Title);
        }

        [Fact]
        public void SmartObjectMessagesAreSortedBySmartObjectTypeInCamelCase()
        {
            // The inputs vary the field-name case (camelCase and PascalCase) and the value form
            // (number or quoted string). Type 2001 with smart object type 1 gives a
            // ProjectMessage, 2001 with 7 gives a SimpleMessage, and 2006 gives null rather than
            // an exception.
            var project = JsonConvert.DeserializeObject<IMessage>(
                "{\"notificationType\":2001,\"smartObjectType\":1,\"projectId\":\"P7\"}", new MessageJsonConverter());
            var simple = JsonConvert.DeserializeObject<IMessage>(
                "{\"NotificationType\":\"2001\",\"SmartObjectType\":\"7\"}", new MessageJsonConverter());
            var unknown = JsonConvert.DeserializeObject<IMessage>(
                "{\"NotificationType\":2006}", new MessageJsonConverter());

            Assert.Equal("P7", Assert.IsType<ProjectMessage>(project).ProjectId);
            Assert.IsType<SimpleMessage>(simple);
            Assert.Null(unknown);
        }

        [Fact]
        public void JsonContactDataBecomesAddressAndDateDocuments()
        {
            // Country and Format are numeric codes here, and the asserts below fix that code 2
            // becomes CountryType.CANADA and AddressFormats.CanadaFormat.
            var addresses = GetProjectsResponse.GetAddressesFromJSON(new[]
            {
                new JSONAddress { Street = "1 Main St", City = "Ottawa", Country = 2, Format = 2, Primary = true }
            });
            var date = GetProjectsResponse.GetXWDateFromJSONDate(new JSONDate { Data = "2024-05-01 10:30:00" });

            var address = Assert.Single(addresses);
            Assert.Equal("Ottawa", address.City);
            Assert.Equal(Core.Sys.CountryType.CANADA, address.Country);
            Assert.Equal(Core.Data.AddressFormats.CanadaFormat, address.Format);
            Assert.Equal(new DateTime(2024, 5, 1, 10, 30, 0), date.DateTime);
            // A JSONDate with no Data gives null rather than a default date.
            Assert.Null(GetProjectsResponse.GetXWDateFromJSONDate(new JSONDate()));
        }

        [Fact]
        public void AssignmentResponseWithoutExistingProjectIdsPrintsAnEmptyList()
        {
            var response = new GetAssignmentResponse { UpdatedMfn = "M1" };

            // ExistingProjectIds is never set, yet ToString still prints its label, followed by
            // nothing.
            Assert.EndsWith("UpdatedMfn: M1  ExistingProjectIds: ", response.ToString());
        }
    }
}
