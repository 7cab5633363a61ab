/*
 * Holds the current user's signature document, stored in global data under the SignatureDocument
 * type and keyed by the user record's Xid. The constructor starts an asynchronous load, and until
 * its callback runs the properties read a fresh, empty SignatureDoc. Setting UseSignature saves at
 * once, while the other setters change only the in-memory document until Save is called.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys.Windows;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using System;

namespace Ixrerio.MP.Proj.Model
{
    public class SignatureCaptureMaterialModel : IModel
    {
        public IXm8State Xm8State { get; }

        IGlobalData GlobalData => Xm8State.CoreTables.GlobalData;
        const GlobalDataType SigType = GlobalDataType.SignatureDocument;

        public SignatureCaptureMaterialModel(IXm8State xm8State)
        {
            Xm8State = xm8State;
            InitializeSignatureDoc();
        }
       

        #region SignatureDoc
        
        SignatureDoc _signatureDoc;

        void InitializeSignatureDoc(Action onComplete = null)
        {
            _signatureDoc = new SignatureDoc();

            // If the read fails or returns no bytes, the document stays empty, and onComplete
            // still runs.
            GlobalData.GetAsync(SigType, Xm8State.UserRecord.Xid.ToString(), (success, val, bytes) =>
            {
                if (success && bytes != null)
                {
                    _signatureDoc.Load(bytes, true);
                }
                onComplete?.Invoke();
            });
        }

        // Manual forced full refresh
        internal void Refresh(Action onComplete)
        {
            // Replaces the current document with an empty one before the reload finishes.
            InitializeSignatureDoc(onComplete);
        }


        public bool IsImport
        {
            get { return _signatureDoc.IsImport; }
            set { _signatureDoc.IsImport = value; }
        }

        public List<byte> SignatureBytes
        {
            get
            {
                var bytes = _signatureDoc.Signature;
                // Returns a copy as a list, or null when there is no signature.
                return bytes?.ToList();
            }
            set { _signatureDoc.Signature = value?.ToArray(); }
        }

        public bool UseSignature
        {
            get { return _signatureDoc.UseByDefault; }
            set
            {
                _signatureDoc.UseByDefault = value;
                Save();
            }
        }

        public void Save()
        {
            byte[] bytes;
            _signatureDoc.Save(out bytes, true);
            // Serializes the whole document and writes it; this method does not wait for the write
            // to finish.
            GlobalData.AddOrUpdateAsync(null, GlobalDataType.SignatureDocument, Xm8State.UserRecord.Xid.ToString(),
                "", bytes, null);
        }
        #endregion

    }
}
