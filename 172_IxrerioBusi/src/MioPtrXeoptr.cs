/*
 * Copies estimates (the Seitamet case, handled as EstData) and price lists (the Rpcilesit case,
 * handled as PLDoc) between files, folders and the Xm8 tables, changing how many zip layers the
 * saved file has. Each copy loads a document, sets its DoubleZip flag and saves it again, so the
 * flag value at save time decides the layer count. A hook for ProtocolManager runs before a smart
 * object is added to a table. It rewraps version 5 price-list attachments and fills a missing
 * insured name from estimate attachments, switching the injected IXm8State's profile temporarily.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Data;
using Core.Busi.SmartObjects;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.PLDoc;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Core.Sys;


namespace Ixrerio.Busi
{
    /// <summary>
    /// Estimate & Pricelist Copy Tools
    /// </summary>
    public class MioPtrXeoptr
    {
        public enum OdtCpye
        {
            Seitamet, 
            Rpcilesit
        }

        /// <summary>
        /// Passed to every EstData and used for table lookups and profile switches; Edrcpyt with a
        /// profile returns false when it is null.
        /// </summary>
        private IXm8State _xm8State;

        public MioPtrXeoptr(IXm8State xm8State)
        {
            this._xm8State = xm8State;
        }
        #region Copy Data and Price List from Maintenance tool

        /// <summary>
        /// Copies an estimate/pricelist from the local system to another folder
        /// </summary>
        /// <param name="type">Estimate or Pricelist</param>
        /// <param name="filePath">source file location</param>
        /// <param name="outPath">target file location</param>
        public bool Nercpyt(OdtCpye type, string filePath, string outPath)
        {
            if (!File.Exists(filePath))
                return false;

            if (!Directory.Exists(outPath))
                return false;

            // The copy keeps the source file name, e.g. source "in\a.est" with outPath "out"
            // becomes "out\a.est".
            string newOutFileName = Path.Combine(outPath, Path.GetFileName(filePath));

            switch (type)
            {
                case OdtCpye.Seitamet:
                    EstData estData = new EstData(_xm8State);
                    estData.DoubleZip = false;
                    // The source is read as a single-zip file and written back with DoubleZip set,
                    // so the copy gains a zip layer. The method returns false only when the source
                    // file, the target folder or this load is missing or fails.
                    if (!estData.Load(filePath, true))
                        return false;

                    estData.DoubleZip = true;
                    estData.Save(newOutFileName, true);
                    break;

                case OdtCpye.Rpcilesit:
                    PLDoc plDoc = new PLDoc();
                    plDoc.DoubleZip = false;
                    if (!plDoc.Load(filePath, true))
                        return false;

                    plDoc.DoubleZip = true;
                    plDoc.Save(newOutFileName, true);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Remove one layer of zip from estimate/pricelist
        /// </summary>
        /// <param name="type">Estimate or Pricelist</param>
        /// <param name="fileName">estimate/pricelist path</param>
        public bool Edrcpyt(OdtCpye type, string fileName)
        {
            // The output sits beside the input with ".zip" appended, e.g. "job.est" becomes
            // "job.est.zip". The source is loaded with the document's default DoubleZip setting
            // and saved with it cleared.
            string outFile = fileName + ".zip";
            switch (type)
            {
                case OdtCpye.Seitamet:
                    var estData = new EstData(_xm8State);
                    if (estData.Load(fileName, true))
                    {
                        estData.DoubleZip = false;
                        estData.Save(outFile, true);
                        return true;
                    }
                    break;

                case OdtCpye.Rpcilesit:
                    var plDoc = new PLDoc();
                    if (plDoc.Load(fileName, true))
                    {
                        plDoc.DoubleZip = false;
                        plDoc.Save(outFile, true);
                        return true;
                    }
                    break;
            }

            // Reached when loading fails or the type matches neither case.
            return false;
        }

        public bool Edrcpyt(OdtCpye type, string profile, string code, string outPath)
        {
            if (_xm8State == null)
                return false;

            string realCod;
            // The file is named after the requested code, e.g. code "P1" writes "P1.zip" in
            // outPath, and is saved with DoubleZip cleared.
            string outFile = Path.Combine(outPath, code + ".zip");

            switch (type)
            {
                case OdtCpye.Seitamet:
                    var estData = new EstData(_xm8State);
                    if (!_xm8State.Xm8Tables.Estimate.SelectDoc(profile, code, estData, true, out realCod))
                        return false;

                    estData.DoubleZip = false;
                    estData.Save(outFile, true);
                    break;

                case OdtCpye.Rpcilesit:
                    PLDoc plDoc;
                    // Price lists are looked up by code alone; the profile argument is used only
                    // for estimates.
                    if (!_xm8State.Xm8Tables.PriceList.SelectDoc(code, out plDoc, out realCod))
                        return false;

                    plDoc.DoubleZip = false;
                    plDoc.Save(outFile, true);
                    break;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Hooks the attachment repair into the protocol manager; throws in EldaVio builds.
        /// </summary>
        public void SetupBeforeAddSmartObjToTable()
        {
            if (BuildType.IsEldaVio)
                throw new InvalidOperationException("");

            // Assignment replaces any handler set before, and the delegate keeps this instance,
            // with its _xm8State, reachable from ProtocolManager.
            Core.Busi.VelmeRo.ProtocolManager.BeforeAddSmartObjToTable = BeforeAddSmartObjToTable;
        }

        /// <summary>
        /// This is only used in LordeVex to fix unneeded zip level in estimates/HOPS
        /// </summary>
        /// <param name="smObj"></param>
        public void BeforeAddSmartObjToTable(SmartObject smObj)
        {
            if (BuildType.IsEldaVio)
                throw new InvalidOperationException("");

            foreach (AttachedFile file in smObj.Files)
            {
                // Only attachments whose extension contains "001", "007" or "AG0", or whose format
                // contains "ASG", are opened; the rest are left as they are.
                if (file.Extension.IndexOf("001") >= 0 || file.Extension.IndexOf("007") >= 0 || file.Extension.IndexOf("AG0") >= 0 || file.Format.IndexOf("ASG") >= 0)
                {
                    var bytes = file.GetContent(true);
                    switch (smObj.Type)
                    {
                        // The price-list smart objects: their attachment is loaded as a price list below.
                        case SmartObjectTypeEnum.PriceList:
                        case SmartObjectTypeEnum.ReadOnlyPriceList:
                            if (XactZip.IsValidZip(bytes))
                            {
                                string ver = smObj.Properties.GetValue(PropertyID.Version);
                                // Only price lists with an empty Version property are touched. The
                                // bytes are read as a single zip and rewritten double-zipped, and
                                // the attachment content is replaced only if the list reports
                                // version "5" and the save succeeds.
                                if (ver.Length == 0)
                                {
                                    var newPlData = new PLDoc();
                                    newPlData.DoubleZip = false;
                                    if (newPlData.Load(bytes, true) && newPlData.PLInfo.Version == "5")
                                    {
                                        newPlData.DoubleZip = true;
                                        byte[] newZip = null;
                                        if (newPlData.Save(out newZip, true))
                                            file.Content = newZip;
                                    }
                                }
                            }
                            break;
                        default:
                            // Every other smart object type is treated as an estimate, and its
                            // insured name is filled from the attachment only when it is blank.
                            if (string.IsNullOrWhiteSpace(smObj.GetPropertyValue(PropertyID.InsuredName)))
                            {
                                string[] profiles = smObj.GetProfiles();
                                string currentProfile = _xm8State.ProfileCode;
                                bool changedProfile = false;
                                try
                                {
                                    // The estimate is loaded under the smart object's first
                                    // profile, so the current profile is switched when it differs;
                                    // with no profiles the current one is kept.
                                    if (profiles.Length > 0 && _xm8State.ProfileCode != profiles[0] )
                                    {
                                        string msg;
                                        changedProfile = _xm8State.ChangeProfile(profiles[0], out msg);
                                    }
                                    EstData estData;
                                    if ((estData = new EstData(_xm8State){ DoubleZip = false }).Load(bytes, null))
                                        smObj.SetProperty(PropertyID.InsuredName, estData.Client.Name);
                                    
                                } finally
                                {
                                    // The previous profile is restored even if loading throws, but
                                    // only when the earlier switch reported success.
                                    if(changedProfile)
                                    {
                                        string msg;
                                        _xm8State.ChangeProfile(currentProfile, out msg);
                                    }
                                }
                                
                            }
                            break;
                    }
                }
            }
        }
    }
}
