using System;
using System.Collections.Generic;

namespace Core.Interface.ITables
{
  ///<summary>
  /// A dictionary of the received messages and quotes per table
  ///</summary>
  public class BoxTypeCountList : Dictionary<string, Dictionary<SmartObjectTypeEnum, Int32>>
  {
    /// <summary>
    /// Virtual directory that the inbox refers to
    /// </summary>
    public const string BOX_IN = @"INBOX";
    /// <summary>
    /// Virtual directory that the outbox refers to
    /// </summary>
    public const string BOX_OUT = @"OUTBOX";
    /// <summary>
    /// Virtual directory that the sent items refers to
    /// </summary>
    public const string BOX_SENT = @"SENT";
    /// <summary>
    /// Tree path inside the directory that the projects refer to
    /// </summary>
    public const string TYPE_PROJECTS = @"Projects";
    /// <summary>
    /// Tree path inside the directory that the pricelists refer to
    /// </summary>
    public const string TYPE_PRICELISTS = @"Price Lists";
    /// <summary>
    /// Tree path inside the directory that the messages refer to
    /// </summary>
    public const string TYPE_MESSAGES = @"Messages";
    /// <summary>
    /// SmartObject location of the Inbox Projects directory
    /// </summary>
    public const string INBOX_PROJECTS = @"INBOX\" + TYPE_PROJECTS;
    /// <summary>
    /// SmartObject location of the Inbox PriceLists directory
    /// </summary>
    public const string INBOX_PRICELISTS = @"INBOX\" + TYPE_PRICELISTS;
    /// <summary>
    /// SmartObject location of the Inbox Messages directory
    /// </summary>
    public const string INBOX_MESSAGES = @"INBOX\" + TYPE_MESSAGES;
    /// <summary>
    /// SmartObject location of the Outbox Projects directory
    /// </summary>
    public const string OUTBOX_PROJECTS = @"OUTBOX\" + TYPE_PROJECTS;
    /// <summary>
    /// SmartObject location of the Outbox PriceLists directory
    /// </summary>
    public const string OUTBOX_PRICELISTS = @"OUTBOX\" + TYPE_PRICELISTS;
    /// <summary>
    /// SmartObject location of the Outbox Messages directory
    /// </summary>
    public const string OUTBOX_MESSAGES = @"OUTBOX\" + TYPE_MESSAGES;
    /// <summary>
    /// SmartObject location of the Sent Items Projects directory
    /// </summary>
    public const string SENT_PROJECTS = @"SENT\" + TYPE_PROJECTS;
    /// <summary>
    /// SmartObject location of the Sent Items PriceLists directory
    /// </summary>
    public const string SENT_PRICELISTS = @"SENT\" + TYPE_PRICELISTS;
    /// <summary>
    /// SmartObject location of the Sent Items Messages directory
    /// </summary>
    public const string SENT_MESSAGES = @"SENT\" + TYPE_MESSAGES;
  }
}
