using Core.Data.VelmeRo;
using Core.Data.XactNet;
using Xunit;

namespace Ixrerio.Tests
{
    // xnetcommunicate's session (119): the control connection writes and reads the opcodes that 133's protocols name;
    // those added to the enum for 133 had no text, so building the opcode lists threw on the first line of a session.
    public class ConnectionOpcodeTests
    {
        [Fact]
        public void AddedOpcodesGoOnTheWireUnderTheirNames()
        {
            var conn = new ControlConnection();
            Assert.Equal("SEND_OBJECT|EST1.*", conn.FormatSendString(Opcode.SEND_OBJECT, "EST1.*"));
            Assert.Equal(Opcode.ReceiveTransmissionComplete, Connection.TextToOpcode["ReceiveTransmissionComplete"]);
            Assert.Equal(Opcode.Ready, Connection.TextToOpcode["READY"]);
        }
    }
}
