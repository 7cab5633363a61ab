/*
 * Backs the dialog that composes or shows a single message. It keeps the recipient, subject, RTF
 * body and a list of attachments whose bytes live in a per-message storage folder rather than in
 * the rows. The constructor creates that storage, named after the message or unnamed for a new
 * one, and purges files older than 24 hours. AddAttachment saves bytes to storage and records a
 * row. PreformSend reads each row back, zips the files and hands a MessageRecord to the
 * smart-object service. Save writes either the body or the first selected attachment to a
 * caller-supplied stream.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using Core.Busi;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.XactNet.Model
{
    public class MessageDlgModel : IModel
    {
        #region Constructors (1)

        public MessageDlgModel(bool isReadOnly, IXm8State state, MessageRecord rec = null)
        {
            if (rec != null)
            {
                // The storage folder is keyed by the message name, so opening the same message
                // again uses the same folder. A null name becomes empty, as for a new message.
                StorageHandler = StorageHelper.Create(StorageHelper.OTGF, string.IsNullOrEmpty(rec.Name) ? string.Empty : rec.Name, ATTACHMENTS);
            }
            else
            {
                StorageHandler = StorageHelper.Create(StorageHelper.OTGF, string.Empty, ATTACHMENTS);
            }
            // Deletes files older than a day from the storage folder each time a dialog model is
            // built, so copies left from earlier sessions are cleared.
            StorageHandler.CleanOldFilesFromDirectory(DateTime.Now.AddHours(-24));
            ReadOnly = isReadOnly;
            State = state;
            SmartObjectHelper = new SmartObjectService(State);
            Attachments = new ObservableCollection<Attachment>();
            RtfText = string.Empty;
            SelectedAttachments = new ObservableCollection<Attachment>();
            SendTo = string.Empty;
            Subject = string.Empty;
        }

        #endregion Constructors

        #region Methods (6)

        /// <summary>
        /// Saves the bytes to storage first. The Attachment row is added only if saving succeeded
        /// and data is not null. If it fails without a storage message, error names the missing
        /// StorageHandler or data.
        /// </summary>
        public bool AddAttachment(byte[] data, string fileName, out Attachment attach, out string error)
        {
            error = "";

            if (StorageHandler == null || !StorageHandler.SaveFile(data, fileName, out error) || data == null)
            {
                if (string.IsNullOrEmpty(error))
                {
                    if (StorageHandler == null)
                    {
                        error = SysRS.INVALID_PARAMETER_VALUE("StorageHandler");
                    }
                    else if (data == null)
                    {
                        error = SysRS.INVALID_PARAMETER_VALUE("data");
                    }
                }
                attach = null;
                return false;
            }
            var a = new Attachment {FileName = fileName};
            // Size is in whole kilobytes with a minimum of 1, formatted with N. For example, 500
            // bytes gives 1 and 3000 bytes gives 3000/1024 = 2, shown as "2.00 KB" in an en-US
            // culture.
            a.Size = string.Format("{0:N} KB", Math.Max(data.Length/1024, 1));
            Attachments.Add(a);
            attach = Attachments.Last();
            return true;
        }

        public bool ClearAttachmentsDirectory()
        {
            if (StorageHandler != null)
            {
                return StorageHandler.DeleteTemporaryDirectoryAndContents();
            }
            return false;
        }

        /// <summary>
        /// Iterates over an array copy of SelectedAttachments, so the loop is unaffected if
        /// removing from Attachments also changes the selection. Only the rows are removed; the
        /// stored files stay until ClearAttachmentsDirectory or the 24-hour cleanup.
        /// </summary>
        public void DeleteSelectedAttachments()
        {
            var a = new Attachment[SelectedAttachments.Count];
            SelectedAttachments.CopyTo(a, 0);
            foreach (var v in a)
            {
                Attachments.Remove(v);
            }
        }

        /// <summary>
        /// Returns false without sending if SendTo or Address is empty (error stays empty), if an
        /// attachment name fails the zip-name check, or if a file cannot be loaded. True means the
        /// async send has started, and its outcome arrives through onComplete.
        /// </summary>
        public bool PreformSend(Action<bool,string> onComplete, out string error)
        {
            error = string.Empty;
            var zip = new XactZip();
            string error2 = null;
            if (string.IsNullOrEmpty(SendTo) || string.IsNullOrEmpty(Address))
            {
                return false;
            }
            // flag records whether at least one file was zipped, so a message without attachments
            // carries no Attach bytes.
            var flag = false;
            foreach (var i in Attachments)
            {
                byte[] data = null;
                if (!SysFile.IsValidZipFileName(i.FileName, out error2))
                {
                    error = "Invalid zip file";

                    zip.Close(true);
                    return false;
                }
                if (StorageHandler == null || !StorageHandler.LoadFile(i.FileName, out data, out error))
                {
                    zip.Close(true);
                    return false;
                }
                zip.AddFile(i.FileName, data);
                flag = true;
            }
            byte[] item = null;
            if (flag)
            {
                zip.SaveToByteArray(false, out item);
            }
            // Closed after the byte array has been taken, matching the closes on the failure
            // returns inside the loop.
            zip.Close(true);
            if (SmartObjectHelper != null)
            {
                // An outgoing record (Inbox false) for the current user, stamped with the current
                // time and status 0.
                var messageRecord = new MessageRecord
                {
                    UserID = State.UserCode,
                    Inbox = false,
                    From = Address,
                    To = SendTo,
                    Subject = Subject,
                    Message = RtfText,
                    Date = new XWDateTime(true),
                    Status = 0
                };
                if (item != null)
                {
                    messageRecord.Attach = item;
                }
                SmartObjectHelper.SendMessageAsync(messageRecord, onComplete);
                return true;
            }
            return false;
        }
        /// <summary>
        /// With nothing selected, the RTF body is written as UTF-8. Otherwise only the first
        /// selected attachment is loaded from storage and written. The stream is closed here only
        /// after a successful write.
        /// </summary>
        public bool Save(Stream stream, out string error)
        {
            if (stream == null)
            {
                error = string.Empty;
                return false;
            }
            error = string.Empty;
            if (SelectedAttachments.Count <= 0)
            {
                var uTf8Encoding = new UTF8Encoding();
                var bytes = uTf8Encoding.GetBytes(RtfText ?? string.Empty);
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
            }
            else
            {
                try
                {
                    byte[] fileBytes = null;
                    if (StorageHandler == null || !StorageHandler.LoadFile(SelectedAttachments[0].FileName, out fileBytes, out error)||fileBytes == null)
                    {
                        return false;
                    }
                    stream.Write(fileBytes, 0, fileBytes.Length);
                    stream.Close();
                }
                catch
                {
                    error = RS.FILE_COPY_FAILED;
                    return false;
                }
            }
            return true;
        }
        private ISmartObjectHelper SmartObjectHelper
        {
            get;
            set;
        }
        #endregion Methods

        #region Properties (12)

        public string Address { get; set; }


        public ObservableCollection<Attachment> Attachments
        {
            get;
            set;
        }

        public bool DialogResult { get; set; }

        public bool IsBusy
        {
            get;
            set;
        }

        public string RtfText
        {
            get;
            set;
        }

        /// <summary>
        /// Set only in the constructor; holds this message's attachment files.
        /// </summary>
        public IStorageHandler StorageHandler { get; private set; }

        public bool ReadOnly { get; set; }
        public ObservableCollection<Attachment> SelectedAttachments
        {
            get;
            set;
        }

        public int SelectedIndex
        {
            get;
            set;
        }

        public string SendTo
        {
            get;
            set;
        }

        public IXm8State State
        {
            get;
            private set;
        }

        public string Subject
        {
            get;
            set;
        }

        #endregion Properties

        #region Data (2)

        private const string TEMP = "MessageAttachments";
        private const string ATTACHMENTS = "__attachments";
        #endregion Data
    }
}
