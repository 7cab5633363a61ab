namespace Core.Sys
{
    /// <summary>
    /// What an OLE message filter's HandleInComingCall returns; the numbers are those of the
    /// Windows SERVERCALL values (0 is SERVERCALL_ISHANDLED, the call is taken).
    /// </summary>
    public enum MSGCALLSTAT
    {
        MSGCALLSTAT_ACCEPT = 0
    }

    /// <summary>
    /// What an OLE message filter's MessagePending returns; the numbers are those of the Windows
    /// PENDINGMSG values (2: let the default processing handle the message).
    /// </summary>
    public enum PENDINGMSG
    {
        PENDINGMSG_WAITDEFPROCESS = 2
    }
}
