using System;
using Core.Sys;
using PL=Ixrerio.Data.PLDoc;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// Report selection bits. Value 0x40 is not assigned, so bit values must be kept as they are to
  /// read flags already stored.
  /// </summary>
  [Flags]
  public enum AdminFlag
  {
    ProofOfLoss       = 0x0000000000000001,
    ALE               = 0x0000000000000002,
    Billing           = 0x0000000000000004,
    GeneralLoss       = 0x0000000000000008,
    Narrative         = 0x0000000000000010,
    Photo             = 0x0000000000000020,
    RCV               = 0x0000000000000080,
    ReplacementCost   = 0x0000000000000100,
    StatementOfLoss   = 0x0000000000000200,
    AgreedAppraisal   = 0x0000000000000400,
    PropertyReport    = 0x0000000000000800,
    InsuredCorrespondence = 0x0000000000001000,
    // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
    EventDiagram = 0x0000000000002000,
    LocationDiagram = 0x0000000000004000,
    ReceiptsList = 0x0000000000008000,
  }

	public enum ApplicationType
	{
		Generic		= 0,
		Remodeler	= 1,
		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		External = 2,
		Project = 3,
		XACTNET = 4,
		// Named by 221 (Ixrerio.Busi.Windows: the ECS import), which no version of the enum held; added at the end, no number moved.
		Exact = 5,
	}
}
