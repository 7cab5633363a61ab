/*
 * Configures a read-only smart list of note templates tied to an Xm8State and a path. Both
 * constructors end in the two-argument one, which runs the base setup for its list ID, stores
 * state and path, and then trims buttons, menu items and flags in Setup.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.PL;
using GalaSoft.MvvmLight.Messaging;
using Core.MP.Model;
using System.IO;
using Ixrerio.Busi.EstimateData;
using Core.Busi;
using Core.Sys.ButtonControllers;

namespace Ixrerio.MP.DataTransfer.Model {
    public class XfrNoteTemplateSLModel : SmartListModel {

		[NotNull]
		internal IXm8State Xm8State {get; set;}
		[NotNull]
		internal string Path {get; set;}
		
		//******
		//
		// Initialization methods
		//
		//******
		public XfrNoteTemplateSLModel([NotNull]IXm8State xm8State) : this(xm8State, string.Empty) {
		}
		
        /// <summary>
        /// The one-argument constructor chains here with an empty path, not null. Setup runs last,
        /// after the base SmartListModel constructor.
        /// </summary>
        public XfrNoteTemplateSLModel([NotNull]IXm8State xm8State, [NotNull]string path) : base (SmartListIDEnum.XM8XfrNoteTemplateID) {
			Xm8State = xm8State;
			Path = path;			
            Setup();
        }
		
        /// <summary>
        /// Removes the inherited OK, Edit and Cancel buttons and the copy, cut, paste and duplicate
        /// menu items, then assigns Flags outright, replacing whatever it held, with read-only and
        /// resizable columns.
        /// </summary>
        private void Setup() {
            // build our remove button collection
            RemoveButtons(new Core.Sys.ButtonControllers.ButtonController[] { OkButton, EditButton, CancelButton } );

            // build our remove options collection
            RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni, DuplicateMni } );

            // setup our flags
            Flags = SLFlags.SL_NONE | SLFlags.SL_READ_ONLY | SLFlags.ColumnsCanBeResized; // PromptToModifyOnAdd, SortingAllowed: no SLFlags member of that meaning, and nothing reads them
		}
    }
}
