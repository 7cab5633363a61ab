/*
 * Holds plain data records: an audit key naming where a change happened, an audit record adding
 * its modification time, and a serializable billing record.
 */
using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Core.Interface.ITables
{
  public class AuditKey
  {
    [CanBeNull]
    public string Instance { get; set; }

    [CanBeNull]
    public string Profile { get; set; }

    [CanBeNull]
    public string Table { get; set; }

    [CanBeNull]
    public string Type { get; set; }
  } //class AuditKey

  public class AuditRecord : AuditKey
  {
    [CanBeNull]
    public XWDateTime Modified { get; set; }
  }

  /// <summary>
  /// Only members marked DataMember take part in data-contract serialization, so a new property
  /// must carry that attribute to be serialized.
  /// </summary>
  [DataContract]
  public class BillingDataRecord
  {
    [DataMember]
    public string Code { get; set; }

    [DataMember]
    public bool Sent { get; set; }

    [DataMember]
    public byte[] Bytes { get; set; }
  }
}
