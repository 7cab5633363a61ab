/*
 * Contract for a pad model fed one TransferItemDoc through SetPadData, with AcceptItem and
 * CancelItem callbacks an owner assigns, plus OkClicked, CancelClicked and FlushData entry points.
 */
using System;
using Ixrerio.Busi.Transfer;
namespace Ixrerio.MP.EWD.Model
{
    public interface IAttachPadModel
    {
        bool IsChanged { get; }
        Action<bool, TransferItemDoc> AcceptItem { get; set; }
        Action CancelItem { get; set; }
        void SetPadData(TransferItemDoc trItem);
        void FlushData();
        void CancelClicked();
        void OkClicked();
    }
}
