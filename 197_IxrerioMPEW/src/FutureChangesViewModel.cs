/*
 * Exposes two commands: one raises OKEvent for whatever handlers are subscribed, and the other
 * opens a save dialog and writes ChangeData as numbered text. ChangeData is assigned from outside
 * and announces changes through OnChange. SaveAsText reads it only once the user confirms a file
 * name, and writes nothing unless it is a Dictionary<string, string>.
 */
#region

using System;
using System.Linq.Expressions;

#endregion

using Core.Sys;
using Core.Sys.MVVM;

using System.ComponentModel;
using System.IO;

using Microsoft.Win32;

using System.Collections;
using System.Collections.Generic;

using Ixrerio.Data.Res;

namespace Ixrerio.MP.EW {
    public class FutureChangesViewModel : ViewModelBase<ViewModelBaseEventArgs> {
        #region Events

        public event Action OKEvent;

        #endregion

        #region Commands

        public RelayCommand RaiseOKEventIfAnyoneIsListening {
            get {
                // A new command object is built on every read of this property.
                return new RelayCommand(new Action(() => {
                    // Copying the event to a local before the null check keeps a handler removed
                    // between the check and the call from causing a null invocation.
                    var okEvent = OKEvent;
                    if (okEvent != null) {
                        okEvent();
                    }
                }));
            }
        }
        #endregion

        public RelayCommand SavePreambleAndFutureChangesAsText {
            get {
                return new RelayCommand(SaveAsText);
            }
        }

        public void SaveAsText()
        {
            SaveFileDialog fileDlg = new SaveFileDialog();
            fileDlg.DefaultExt = ".txt";

            // The text is built and written inside FileOk, so it happens only after the user
            // accepts a file name; cancelling the dialog writes nothing.
            fileDlg.FileOk += delegate(Object o, CancelEventArgs e)
            {
                if (fileDlg.FileName != null)
                {
                    var data = this.ChangeData as Dictionary<string, string>;

                    // A null ChangeData, or any other collection type, ends here with no file
                    // written.
                    if (data == null)
                        return;

                    string result = RS.FUTURE_CHANGES_PREAMBLE + "\n\n";

                    int num = 1;

                    // For example, the single entry {"Roof", "3"} appends "1. Roof", then the
                    // EWD2_AMOUNT resource text with ": 3", then a blank line; entries appear in
                    // the dictionary's enumeration order.
                    foreach (var kv in data)
                    {
                        result += string.Format("{0}. {1}\n{2}: {3}\n\n", checked(num++), kv.Key, RS.EWD2_AMOUNT, kv.Value);
                    }

                    File.WriteAllText(fileDlg.FileName, result);
                }
            };

            fileDlg.ShowDialog();
        }

        #region Properties

        private IEnumerable _changeData;
        public IEnumerable ChangeData {
            get { return this._changeData; }
            set {
                // This is a reference comparison, so assigning the same instance again raises no
                // notification.
                if (value != this._changeData) {
                    this._changeData = value;
                    OnChange(() => ChangeData);
                }
            }
        }
        #endregion
    }
}
