/*
 * Edits one security group's role record. The constructor builds a two-level tree from the
 * supplied groupings: one unchecked-data group node per grouping, with one checkable child per
 * privilege whose initial state is read from the record's privileges doc. Each child's selection
 * change is written back into that same doc through NodeSelectedChanged, so the doc always tracks
 * the tree. SaveSecurityGroup then converts code and description from display form and either
 * updates or adds the record, depending on EditOnly.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.MP.Global.Data.SecurityGroups;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model.SecurityGroups {
    public class ManageSecurityGroupModel : IModel {

        #region Constants
        public const int MAX_CODE_LENGTH = 20;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="state">Application state</param>
        /// <param name="privGroups"></param>
        /// <param name="record">Role Record</param>
        public ManageSecurityGroupModel([NotNull] IXm8State state, [NotNull] List<PrivilegeGrouping<PrivilegeEnum>> privGroups, 
                                        [NotNull] RoleRecord record, bool editOnly, bool viewOnly) {
            EditOnly = editOnly;
            ViewOnly = viewOnly;

            PrivilegeInfo = new ObservableCollection<CheckableTreeViewNode<Privilege>>();
            State = state;

            Record = record;
            // The passed-in record is modified here, so Privileges is never null when
            // FillPrivilegeInfo reads it below.
            if (record.PrivilegesDoc == null) {
                record.PrivilegesDoc = new PrivilegesDoc();
            }
            // Assigns the record's own doc back to it; after this, Privileges and
            // Record.PrivilegesDoc are the same object.
            Privileges = record.PrivilegesDoc;

            FillPrivilegeInfo(privGroups);
        }

        /// <summary>
        /// Fills the privilege info with the grouping information supplied.
        /// </summary>
        /// <param name="privGrps"></param>
        private void FillPrivilegeInfo([NotNull] List<PrivilegeGrouping<PrivilegeEnum>> privGrps) {
            // Clearing first means a second call rebuilds the tree instead of appending duplicate
            // groups.
            PrivilegeInfo.Clear();
            // A fresh instance, used only to turn enum values into internal and display names.
            Privileges privConverter = new Privileges();

            foreach (PrivilegeGrouping<PrivilegeEnum> grp in privGrps) {
                // Group nodes carry a null data item; NodeSelectedChanged relies on this to ignore
                // them.
                var privGrp = new CheckableTreeViewNode<Privilege>(grp.GroupName, null, null);
                foreach (PrivilegeEnum priv in grp.PrivilegeList.ConvertAll(p => p.Privilege)) {
                    string name = privConverter.PrivilegeToName(priv);

                    string displayName = privConverter.PrivilegeToDisplayName(priv);
                    Privilege privInfo = new Privilege { 
                        ID = (int)priv, 
                        Name = name 
                        };

                    // Exactly these five privileges are flagged as online; every other one gets
                    // false.
                    switch (priv) {
                        case PrivilegeEnum.EnterOnlineData:
                        case PrivilegeEnum.View3D:
                        case PrivilegeEnum.PanelView:
                        case PrivilegeEnum.Timer:
                        case PrivilegeEnum.ViewRevisions:
                            privInfo.Online = true;
                            break;
                        default:
                            privInfo.Online = false;
                            break;
                    }

                    // The group node is passed as the parent, linking each child to its group.
                    var priviStatus = new CheckableTreeViewNode<Privilege>(displayName, privInfo, privGrp);
                    privGrp.Items.Add(priviStatus);
                    
                    // The initial state is set before the handler is attached, so loading the tree
                    // does not write back into the doc.
                    priviStatus.IsSelected = (Privileges.HasPrivilege(priv));
                    priviStatus.IsSelectedChanged += NodeSelectedChanged;

                }
                // The group is published only after all its children are added.
                PrivilegeInfo.Add(privGrp);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Profile of the record.
        /// </summary>
        [CanBeNull]
        internal string Profile {
            get { return Record.Profile; }
            set { Record.Profile = value; }
        }

        /// <summary>
        /// Record to be Edited.
        /// </summary>
        [NotNull]
        public RoleRecord Record { get; private set; }

        [CanBeNull]
        public string Code { 
            get { return Record.Code; }
            internal set { Record.Code = value; }
        }

        [CanBeNull]
        public string Description {
            get { return Record.Description; }
            internal set { Record.Description = value; }
        }

        [NotNull]
        internal ObservableCollection<CheckableTreeViewNode<Privilege>> PrivilegeInfo { get; private set; }

        [NotNull]
        internal PrivilegesDoc Privileges {
            get { return Record.PrivilegesDoc; }
            private set { Record.PrivilegesDoc = value; }
        }

        protected internal bool EditOnly { get; protected set; }
        protected internal bool ViewOnly { get; protected set; }

        public bool DialogAccepted { get; internal set; }

        [NotNull]
        public IXm8State State { get; private set; }

        internal ApplicationEnum Application {
            get { return State.Application; }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Method that is invoked when the IsChecked property of a node is changed.
        /// </summary>
        /// <param name="node">The node associated with the IsChecked change</param>
        private void NodeSelectedChanged([NotNull] CheckableTreeViewNode<Privilege> node) {
            // A null DataItem, as on group nodes, leaves the doc unchanged.
            Privilege priv = node.DataItem;
            if (priv != null) {
                var privEnum = (PrivilegeEnum) priv.ID;
                // The privilege ID was stored as the enum's int value, so the cast recovers it; a
                // null IsSelected is saved as not granted.
                Privileges.SetPrivilege(privEnum, node.IsSelected.GetValueOrDefault(false));
            }
        }

        /// <summary>
        /// Changes the IsChecked property of all children under the specified group to the value isChecked.
        /// </summary>
        /// <param name="isChecked">The new value for IsChecked.</param>
        /// <param name="privGrp">The group whose children want to be changed.</param>
        internal void ChangeAllChildIsChecked(bool isChecked, [NotNull] CheckableTreeViewNode<Privilege> privGrp) {
            // Touches only direct children of the group, not deeper levels.
            foreach (CheckableTreeViewNode<Privilege> node in privGrp.Items) {
                node.IsSelected = isChecked;
            }
        }

        /// <summary>
        /// Changes the IsChecked property of all child things to the value isChecked.
        /// </summary>
        /// <param name="isChecked">The new value for IsChecked.</param>
        internal void ChangeAllIsChecked(bool isChecked) {
            foreach (CheckableTreeViewNode<Privilege> privGrp in PrivilegeInfo) {
                ChangeAllChildIsChecked(isChecked, privGrp);
            }
        }

        internal void SaveSecurityGroup([NotNull] Action<bool> OnComplete) {
            // Both values pass through the translator before saving. Because Code and Description
            // read from Record, after this call they return the converted values.
            string code = State.Translator.SecurityGrpCodeFromDisplay(Code);
            string desc = State.Translator.SecurityGrpDescFromDisplay(Description);

            Record.Code = code;
            Record.Description = desc;
            
            // With EditOnly the existing role is updated, located by application, profile and the
            // converted code; otherwise the record is added as new. OnComplete is handed straight
            // to the table call.
            if (EditOnly) {
                State.CoreTables.Role.UpdateAsync(Application, Record.Profile, Record.Code, Record, OnComplete);
            } else {
                State.CoreTables.Role.AddAsync(Record, OnComplete);
            }
        }

        #endregion
    }
}
