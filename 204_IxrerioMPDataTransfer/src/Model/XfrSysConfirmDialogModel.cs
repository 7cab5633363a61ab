using System.Windows;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Model
{
    /// <summary>
    /// Holds all the data about the model (not the graphical representation) i.e. Text messages
    /// </summary>
    public class XfrSysConfirmDialogModel : IModel
    {
        /// <summary>
        /// The user's confirm response. Should not be null.
        /// </summary>
        [NotNull] public XfrConfirmFlag ConfirmFlag { get; [NotNull] internal set;  }

        /// <summary>
        /// The message displayed in the confirm EntryBox. Should not be null.
        /// </summary>
        [NotNull] public string MessageText { get; [NotNull] internal set;  }

        /// <summary>
        /// The visibility of the merge option (Set to hidden and the radio button will not appear. Should not be null.
        /// </summary>
        [NotNull] public Visibility MergeOpt { get; [NotNull] internal set;  }

        /// <summary>
        /// The confirm flag starts as Diff, and the merge option is visible unless showMerge is
        /// false, in which case it is hidden but keeps its layout space.
        /// </summary>
        public XfrSysConfirmDialogModel([NotNull] string message, bool showMerge)
        {
            MessageText = message;
            ConfirmFlag = XfrConfirmFlag.Continue;
            MergeOpt = Visibility.Visible;
            if (!showMerge) MergeOpt = Visibility.Hidden;             
        }
    }
}
