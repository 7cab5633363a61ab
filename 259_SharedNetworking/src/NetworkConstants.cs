namespace Shared.Networking
{
    /// <summary>
    /// Names under which the Api interfaces send their arguments (AliasAs): the sign-in token of the
    /// ClaimX calls goes as "userToken".
    /// </summary>
    public static class NetworkConstants
    {
        public static class Parameters
        {
            public const string USERTOKEN = "userToken";
        }
    }
}
