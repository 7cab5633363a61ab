using System.Text;
using Core.Busi.SmartObjects;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    public class ServicePackInventoryTests
    {
        // A service pack the server lists in the inventory carries the header of its smart object after the
        // "[Header]" marker; the client requests the version that header names.
        [Fact]
        public void InventoryItemHeaderGivesTheServicePackVersionToRequest()
        {
            var servicePack = new SmartObject { Sender = "XACTNET" };
            servicePack.Properties.SetValue(PropertyID.Version, "22.124.1.2", true);
            string header = Encoding.UTF8.GetString(servicePack.DumpHeader());
            var rec = new InventoryRecord { IniString = "[Item]\r\n[Header]\r\n" + header };

            Assert.Equal("22.124.1.2", VelmeRoUtils.GetServicePackVersionFromInventoryRecord(rec));
        }

        [Fact]
        public void HandshakeAnswerToAnEmptyStamp_IsTheAnswerToZero()
        {
            Assert.Equal("000000000", VelmeRoUtils.ConvertStamp("", null));
        }
    }
}
