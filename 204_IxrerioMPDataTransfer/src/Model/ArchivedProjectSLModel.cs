/*
 * Configures a read-only smart list of archived projects that preselects one project under a given
 * profile. It also creates a server model that shares the same state.
 */
using System.Collections.Generic;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Interface.ITables;
using SLFlags = Core.MP.Model.SmartListModel.SLFlags;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class ArchivedProjectSLModel : SmartListModel
    {
        [NotNull]
        internal IXm8State Xm8State { get; private set; }

        [NotNull]
        internal ArchiveRestoreServerModel ServerModel { get; private set; }

        public ArchivedProjectSLModel(
            [NotNull] IXm8State xm8State, 
            [NotNull] string selProfile, 
            [NotNull] string selVal,
            SLFlags flags) : 
            base(SmartListIDEnum.XM8XfrCachesArchivedProjectID)
        {
            Xm8State = xm8State;
            // Read-only and remove-options are always ORed in, whatever flags the caller passes.
            Flags |= flags | SLFlags.SL_READ_ONLY | SLFlags.RemoveOptions;

            // The preselected key pair is ordered value first, then profile.
            SelectedKeys.Add(new[] {selVal, selProfile});

            RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni });

            // Ok and Cancel are removed, so the list shows no confirm or dismiss buttons of its
            // own.
            RemoveButtons<ButtonController>(new[] { OkButton, CancelButton });

            ServerModel = new ArchiveRestoreServerModel(xm8State);
        }


    }
}
