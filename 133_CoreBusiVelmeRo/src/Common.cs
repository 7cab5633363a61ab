// Written from its caller (HandshakeProtocol): the separators of the server lists it splits and joins.
namespace Core.Busi.VelmeRo
{
    internal static class Common
    {
        internal const char Colon = ':';
        internal const char Comma = ',';
        internal const string CommaS = ",";
    }
}
