/*
 * Merges one or more estimates into a destination estimate, which is either a newly built estimate
 * or the source project itself. The copied content is group trees and line items, sketch
 * documents, project, aerial and underlay images, attachments and custom documents. MergeProjects
 * drives the run: it opens caches on every input, folds each input's sketch documents into its
 * DOM, picks or builds the destination, then chains MergeGrouping, MergeImages, attachment and
 * custom-document copying, saving and the caller's callback. Grouping records how many sketch
 * documents each project appended, and image merging later reads those counts as offsets into the
 * destination's sketch documents, so grouping must finish before images start. Progress is
 * reported once per project through UpdateProgress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjMerge
{
  public class ProjMerge
  {
    private Ixrerio.Interface.ITables.IXm8State _xm8State;
    /// <summary>
    /// Carries the merge choices read here: source project, estimates to merge, full estimate,
    /// MergeToNew, new estimate name, AllCats and CatsToMerge.
    /// </summary>
    private MergeInfo _info;
    /// <summary>
    /// When MergeToNew is false this estimate is also the destination that everything is merged
    /// into.
    /// </summary>
    private Ixrerio.Busi.EstimateData.EstData _sourceProject;
    /// <summary>
    /// The source's sketch documents come first in the destination, so each merge project's
    /// document offset starts at this count.
    /// </summary>
    private int _sourceProjectSketchDocCount;
    private List<EstData> _mergeProjects = new List<EstData>();
    private List<int> _projectSketchDocCounts; //we need this to figure out the image underlay map for each sketchdoc....for each image...

    /// <summary>
    /// Shared and mutated across the run: TotalSteps gains one when merging into the source, and
    /// CurrentStep advances after every progress report.
    /// </summary>
    public UpdateProgressBarEventArgs _progEventArgs = new UpdateProgressBarEventArgs();
    public event ProgressBarEventHandler UpdateProgress;

    public ProjMerge([NotNull]IXm8State xm8State,
      [NotNull]MergeInfo info)
    {
      // The profile code is read from the state before any fields are set and passed back to
      // ProfileUtils.SwitchProfile together with the same state.
      string activeProfileCode = xm8State.ProfileCode;
      _projectSketchDocCounts = new List<int>();
      _xm8State = xm8State;
      _info = info;
      _sourceProject = _info.SourceProject;
      // This assigns the reference to the same list, so adding FullEstimate below also appends it
      // to _info.Estimates, and it is merged after every other estimate.
      _mergeProjects = _info.Estimates;
      ProfileUtils.SwitchProfile(activeProfileCode, xm8State);
      if (_info.FullEstimate != null)
        _mergeProjects.Add(_info.FullEstimate);
    }

    /// <summary>
    /// The result is delivered only through onMergeComplete, never returned; it receives null when
    /// there is no destination, such as when _info is null. OpenXSSCaches runs before any null
    /// check and dereferences _sourceProject, so a source project is required.
    /// </summary>
    public void MergeProjects(Action<EstData> onMergeComplete)
    {
      OpenXSSCaches();
      ProjInfoDoc sourceProjInfo = null;
      if (_sourceProject != null && _info != null)
      {
        // The source's sketch documents get the project code appended to their names, are inserted
        // into its grouping, and are written back into its DOM before anything is copied from it.
        if (MergbrimeRel(_sourceProject, _info))
        {
          RenambrimeRelDocsToReflectEstimateSource(_sourceProject);
          _sourceProject.SketchDocument.InsertSketchDocsIntoGrouping();
          MergbrimeRelIntoDOM(_sourceProject);
        }
        // Captured only when both source and info exist; it is used for the audit entry on a new
        // destination.
        sourceProjInfo = _sourceProject.Info;
      }

      EstData retEstimate = null;
      // Default for a new destination; it switches to MergedFromProj when the source itself
      // receives the merge.
      AuditType auditType = AuditType.NewProjFromMerge;
      if (_info != null)
      {
        if (_info.MergeToNew)
        {
          if (_xm8State != null)
          {
            retEstimate = new EstData(_xm8State);
            retEstimate.SetVersionIndependantFlags();
            retEstimate.ClaimInfo.UseNewFloodFormUI = true;
            retEstimate.ClaimInfo.AutoUpdateCM = true;
            // ProjCode and Status are set after MergeProjInfo, so any values Info.Assign copied
            // for them are replaced by the new name and InProgress.
            MergeProjInfo(retEstimate);
            retEstimate.Info.ProjCode = _info.NewEstimateName;
            retEstimate.Info.Status = ProjectStatus.InProgress;
            retEstimate.RootGroup = new GroupingDoc(retEstimate);
            // The root group code is derived from the new name by
            // SketchClient.GetValidCodeFromName, while Desc keeps the name unchanged.
            retEstimate.RootGroup.Code = SketchClient.GetValidCodeFromName(_info.NewEstimateName);
            retEstimate.RootGroup.Desc = _info.NewEstimateName;
            //source project
            if (sourceProjInfo != null)
            {
              // The audit entry records the source's total, line item count, code and owner
              // against the new project.
              string auditMsg = string.Format("Merging from base project {0} owned by {1} to new project {2}", sourceProjInfo.ProjCode, sourceProjInfo.User, retEstimate.Info.ProjCode);
              retEstimate.ProjectAuditTrail(AuditType.NewProjFromMerge, auditMsg, sourceProjInfo.User, sourceProjInfo.UserName, _sourceProject.QuickLookup.Total, _sourceProject.TotalLineItems.ToString(), sourceProjInfo.ProjCode, sourceProjInfo.User);
            }
            MergbrimeRelPrintOptionsFromSource(retEstimate);
            MergeLineItemPrintOptionsFromSource(retEstimate);
            retEstimate.ResetExternalLinks();
            // Opens the new estimate's cache for the rest of the merge; it is closed at the end of
            // the image callback.
            retEstimate.InitXSSCache(true);
          }
        }
        else
        {
          // Merging into an existing project: the source becomes the destination and its audit
          // entries use MergedFromProj.
          retEstimate = _sourceProject;
          auditType = AuditType.MergedFromProj;
          _progEventArgs.TotalSteps++;
        }
      }

      // Each merge project gets an audit entry written before its contents are copied, so
      // retEstimate.QuickLookup.Total is the destination total before this project's items arrive.
      foreach (EstData ed in _mergeProjects)
      {
        ProjInfoDoc projInfo = ed.Info;
        if (retEstimate != null)
        {
          string auditMsg = string.Format("Merging from project {0} with total {1:C} owned by {2} to project {3}", projInfo.ProjCode, ed.QuickLookup.Total, projInfo.User, retEstimate.Info.ProjCode);
          retEstimate.ProjectAuditTrail(auditType, auditMsg, projInfo.User, projInfo.UserName, retEstimate.QuickLookup.Total, ed.TotalLineItems.ToString(), projInfo.ProjCode, projInfo.User);
        }
        // The sketch document must be loaded before MergbrimeRel reads its DocCount.
        ed.LoadSketchDocumentIfExists();
        if (_info != null && MergbrimeRel(ed, _info))
        {
          RenambrimeRelDocsToReflectEstimateSource(ed);
          ed.SketchDocument.InsertSketchDocsIntoGrouping();
          MergbrimeRelIntoDOM(ed);
        }
      }

      // Everything from here runs as nested callbacks: grouping, then images, then attachments,
      // custom documents, save, timestamps, closing caches and finally the caller's callback.
      if (retEstimate != null)
      {
        // Captured by the nested delegates so they all refer to the same destination.
        EstData estimateDest = retEstimate;
        MergeGrouping(estimateDest,
                      delegate
                      {
                        estimateDest.UI.CurrentGrouping = retEstimate.RootGrpID;
                        MergeImages(estimateDest, () =>
                          {
                            MergeAttachments(retEstimate);
                            MergeCustomDocs(retEstimate);
                            retEstimate.Save();
                            // DateTimeCreated is set only for a newly built estimate, while
                            // DateTimeLastModified is set in both cases.
                            if (_info.MergeToNew)
                              retEstimate.Info.DateTimeCreated = new XWDateTime(true, SaveFormat.TimeZone);
                            retEstimate.Info.DateTimeLastModified = new XWDateTime(true, SaveFormat.TimeZone);
                            retEstimate.CloseXSSCache();
                            CloseXSSCaches();
                            onMergeComplete(retEstimate);
                          });
                      });
      }
      else
      {
        // With no destination, caches are still closed and the caller's callback receives null.
        CloseXSSCaches();
        onMergeComplete(null);
      }
    }

    /// <summary>
    /// Opens a cache on the source and on every merge project; both completion paths in
    /// MergeProjects call CloseXSSCaches to close them again.
    /// </summary>
    private void OpenXSSCaches()
    {
      _sourceProject.InitXSSCache(true);
      foreach (EstData ed in _mergeProjects)
        ed.InitXSSCache(true);
    }

    private void CloseXSSCaches()
    {
      _sourceProject.CloseXSSCache();
      foreach (EstData ed in _mergeProjects)
        ed.CloseXSSCache();
    }

    #region Sketch

    private static readonly XMLTag SKETCH_DOCUMENTS = XMLTagStrings.GetTag("SKETCHDOCUMENTS");
    /// <summary>
    /// Decides whether an estimate's sketch data takes part in the merge: true when its sketch
    /// document holds more than one document or SketchesExist is set. For example, DocCount 1 with
    /// no sketches gives false.
    /// </summary>
    private static bool MergbrimeRel([NotNull]EstData estDataToMerge, [NotNull]MergeInfo _info)
    {
      return (estDataToMerge.SketchDocument.DocCount > 1 || estDataToMerge.SketchesExist);
    }

    /// <summary>
    /// The sketch document merges into the estimate XML as bytes; the merged XML is read back into
    /// the DOM (as EstData.SavbrimeRelInfo does).
    /// </summary>
    private static void MergbrimeRelIntoDOM([NotNull]EstData ed)
    {
      byte[] domBytes;
      // If MergeIntoGaltetra returns null the DOM is left as it was; otherwise the merged bytes
      // replace it.
      ed.GetDOM().Write(out domBytes, false, true);
      byte[] merged = ed.SketchDocument.MergeIntoGaltetra(domBytes);
      if (merged != null)
        ed.GetDOM().ReadFromBuffer(merged);
    }

    /// <summary>
    /// Appends the project code to every sketch document name, so "Main Level" in project ABC
    /// becomes "Main Level (ABC)"; calling this twice appends the code twice.
    /// </summary>
    public static void RenambrimeRelDocsToReflectEstimateSource([NotNull]EstData ed)
    {
      for (int i = 0; i < ed.SketchDocument.DocCount; i++)
      {
        string name = ed.SketchDocument.GetName(i) + " (" + ed.Info.ProjCode + ")";
        ed.SketchDocument.SetName(name, i);
      }
    }

    #endregion

    /// <summary>
    /// Copies contacts, Adm, Prm and project info from the source through Assign, plus the two
    /// profile company fields; a null source would throw here.
    /// </summary>
    private void MergeProjInfo([NotNull]EstData estimate)
    {
      estimate.Contacts.Assign(_sourceProject.Contacts);
      estimate.Adm.Assign(_sourceProject.Adm);
      estimate.Prm.Assign(_sourceProject.Prm);
      estimate.Info.Assign(_sourceProject.Info);
      estimate.XNetInfo.ProfileCompanyCode = _sourceProject.XNetInfo.ProfileCompanyCode;
      estimate.XNetInfo.ProfileCompanyDesc = _sourceProject.XNetInfo.ProfileCompanyDesc;
    }

    /// <summary>
    /// CurrentStep is advanced after the event is raised, so each report carries the step it
    /// describes; the event is raised only when a handler is attached.
    /// </summary>
    private void OnUpdateProgress(string code)
    {
      _progEventArgs.Message = RS.MERGING_PROJECT(code);
      if (UpdateProgress != null)
        UpdateProgress(this, _progEventArgs);
      _progEventArgs.CurrentStep++;
    }

    /// <summary>
    /// ConstructContainer set the merged estimate's root group code from its project code before
    /// pasting, so this lookup finds the group pasted for that project. If no group matches, the
    /// destination's root group ID is returned instead.
    /// </summary>
    private static int GetNewGrpIDForEstimate([NotNull]EstData returnEstimate, [NotNull]EstData mergedEstimate)
    {
      int imgGroupID = returnEstimate.RootGrpID;
      GroupingDoc grp;
      if (returnEstimate.RootGroup.GetFromCode(mergedEstimate.RootGroup.Code, out grp))
        imgGroupID = grp.ID;

      return imgGroupID;
    }


    private void MergeGrouping([NotNull]EstData estimateDest, Action onComplete)
    {
      // The source is handled first and the merge projects only in its completion callback, which
      // keeps the source's sketch documents at the start of the destination.
      MergeGroupingSource(estimateDest, ()=>MergeGroupingMerge(estimateDest,onComplete));
    }

    private void MergeGroupingSource([NotNull]EstData estimateDest, Action onComplete)
    {
      // New destination: the source is pasted like any merge project and its sketch documents are
      // appended. The return keeps onComplete from running a second time below.
      if (_info != null && _info.MergeToNew && _sourceProject != null)
      {
        OnUpdateProgress(_sourceProject.Info.ProjCode);
        EstData eData = _sourceProject;
        ConstructContainer(
          eData,
          container =>
          {
            SysSortedList<int, ItemRemapData> remapData = new SysSortedList<int, ItemRemapData>();
            if (container != null)
              PasteContainer(container, estimateDest, remapData);
            if (MergbrimeRel(_sourceProject, _info))
            {
              int sketchGrpID = GetNewGrpIDForEstimate(estimateDest, _sourceProject);
              _sourceProjectSketchDocCount = UpdatbrimeRel(estimateDest, _sourceProject, remapData, sketchGrpID);
            }
            SysAction.RunAction(onComplete);
          });
        return;
      }
      else if (_info != null && _sourceProject != null && MergbrimeRel(_sourceProject, _info))
      {
        // Merging into the source: its sketch documents are already in the destination, so its own
        // DocCount serves as the offset for the merge projects' images.
        _sourceProjectSketchDocCount = _sourceProject.SketchDocument.DocCount;
      }

      SysAction.RunAction(onComplete);
    }

    /// <summary>
    /// For each merge project its group tree is pasted and its sketch documents appended, and the
    /// appended count is added to _projectSketchDocCounts. MergeImagesMergeProjects reads that list
    /// by position in _mergeProjects, so one entry per project in list order is required.
    /// </summary>
    private void MergeGroupingMerge([NotNull]EstData estimateDest, Action onComplete)
    {
      AsyncTask.Begin()
        .ForEach(_mergeProjects, (ed, completer) =>
             {
               OnUpdateProgress(ed.Info.ProjCode);
               ConstructContainer(ed, container =>
                 {
                   SysSortedList<int, ItemRemapData> remapData = new SysSortedList<int, ItemRemapData>();
                   if (container != null)
                     PasteContainer(container, estimateDest, remapData);
                   if (_info != null)
                   {
                     if (MergbrimeRel(ed, _info))
                     {
                       int sketchGrpID = GetNewGrpIDForEstimate(estimateDest, ed);
                       int projSketchDocCount = UpdatbrimeRel(estimateDest, ed, remapData, sketchGrpID);
                       _projectSketchDocCounts.Add(projSketchDocCount);
                     }
                     else
                     {
                       // A zero is recorded even without sketches so the list stays aligned with
                       // _mergeProjects.
                       _projectSketchDocCounts.Add(0);
                     }
                   }
                   completer.Continue();
                 });
             }).Next(completer =>
               {
                 // After all projects are pasted, the destination's sketch document is reopened
                 // from the current DOM bytes so it sees every appended SKETCHDOCUMENTS child
                 // before names are updated.
                 estimateDest.LoadSketchDocumentIfExists();
                 if (_info != null)
                 {
                   byte[] domBytes;
                   estimateDest.GetDOM().Write(out domBytes, false, true);
                   estimateDest.SketchDocument.OpenDocument(domBytes);
                   if (MergbrimeRel(estimateDest, _info))
                     UpdatbrimeRelDocNames(estimateDest);
                 }
                 SysAction.RunAction(onComplete);
                 completer.CompleteTask();
               })
        .Start();
    }

    #region Images

    private void MergeImages([NotNull]EstData estimate, Action onComplete)
    {
      // The source's images are copied first, matching the order in which sketch documents were
      // appended.
      MergeImagesSourceProject(estimate, ()=>MergeImagesMergeProjects(estimate,onComplete));
    }

    private void MergeImagesSourceProject([NotNull]EstData estimate, Action onComplete)
    {
      // When merging into the source, its images are already in the destination, so only the
      // callback runs.
      if (_info.MergeToNew && _sourceProject != null)
      {
        SaveImages(0, _sourceProjectSketchDocCount, _sourceProject, estimate, onComplete);
      }
      else
        SysAction.RunAction(onComplete);
    }

    private void MergeImagesMergeProjects([NotNull]EstData estimate, Action onComplete)
    {
      AsyncTask.Begin().For(0,
        _mergeProjects.Count,
        (i, completer) =>
          {
            // Worked offset: a source count of 2 and counts [3, 0, 1] give project 2 a start of 2
            // + 3 + 0 = 5 covering 1 document.
            EstData ed = _mergeProjects[i];
            int sketchDocIndex = 0;
            sketchDocIndex += _sourceProjectSketchDocCount;
            for (int j = 0; j < i; j++)
            {
              sketchDocIndex += _projectSketchDocCounts[j];
            }


            if (ed != null)
            {
              SaveImages(sketchDocIndex, _projectSketchDocCounts[i], ed, estimate, completer.Continue);
            }
          }).Next(completer =>
        {
          SysAction.RunAction(onComplete);
          completer.CompleteTask();
        }).Start();
    }

    /// <summary>
    /// Copies every aerial image into the destination and builds the group ID map that SaveImages
    /// later uses for images and underlays. The first aerial with a given source group ID takes the
    /// destination's NextAvailGroupID and records it, and later aerials with the same ID reuse that
    /// mapping.
    /// </summary>
    private static void AddToAerialIfNeeded([NotNull]EstData srcEstData, [NotNull]EstData destEstData, [NotNull]ref Dictionary<int, int> matchedGroupIDs)
    {
      AerialImageDoc srcAerial;
      if (srcEstData.Info.AerialImages.GetFirst(out srcAerial))
      {
        do
        {
          AerialImageDoc newAerial = new AerialImageDoc(srcAerial);
          if (matchedGroupIDs.ContainsKey(srcAerial.GroupID))
          {
            newAerial.GroupID = matchedGroupIDs[srcAerial.GroupID];
          }
          else
          {
            int newGrpID = destEstData.Info.AerialImages.NextAvailGroupID;
            newAerial.GroupID = newGrpID;
            matchedGroupIDs.Add(srcAerial.GroupID, newGrpID);
          }
          destEstData.Info.AerialImages.Add(newAerial);
        } while (srcEstData.Info.AerialImages.GetNext(ref srcAerial));
      }
    }

    /// <summary>
    /// Builds a fresh image document carrying the source's metadata, then runs three steps in
    /// sequence: copy the image file, copy either the annotation image or the placement fields, and
    /// hand the new document to onComplete. The ID is left for SaveOneImage to assign.
    /// </summary>
    private static void CopyImageDocAsync([NotNull] ProjImageDoc imageDoc, 
                                          [NotNull] Dictionary<int, int> matchedGroupIDs, 
                                          EstData srcEstData, 
                                          EstData destEstData, 
                                          Action<ProjImageDoc> onComplete)
    {
      ProjImageDoc tempDoc = new ProjImageDoc();
      int oldGrpID = imageDoc.GroupID;
      tempDoc.Type = imageDoc.Type;
      tempDoc.DateTaken = imageDoc.DateTaken;
      tempDoc.FromPhotoReport = imageDoc.FromPhotoReport;
      tempDoc.TakenBy = imageDoc.TakenBy;
      tempDoc.Desc = imageDoc.Desc;
      tempDoc.IsGeneric = imageDoc.IsGeneric;
      AsyncTask.Begin()
        .Next(completer =>
        {
          string srcFilepath = imageDoc.GetImageFile(false);
          // An image with no file path skips the copy and moves straight on to the next step.
          if (!string.IsNullOrEmpty(srcFilepath))
          {
            srcEstData.GetAttachment(srcFilepath, image =>
              {
                // The destination path comes from the new document, so the copied file belongs to
                // tempDoc rather than imageDoc.
                string destFilepath = tempDoc.GetImageFile(true);
                destEstData.SetAttachment(destFilepath, image);
                completer.CompleteTask();
              });
          }
          else
            completer.CompleteTask();
        })
        .Next(completer =>
        {
          // Images outside any group (GroupID 0) get their annotation image copied; grouped images
          // instead get scale and coordinates and a remapped group.
          if (oldGrpID == 0)
          {
            string annotationSrcFilepath = imageDoc.GetAnnotationImageFile(false);
            if (!string.IsNullOrEmpty(annotationSrcFilepath))
            {
              srcEstData.GetAttachment(annotationSrcFilepath, annotationImage =>
              {
                string annotationDestFilepath = tempDoc.GetAnnotationImageFile(true);
                destEstData.SetAttachment(annotationDestFilepath, annotationImage);
                completer.CompleteTask();
              });
            }
            else
              completer.CompleteTask();
          }
          else
          {
            tempDoc.Xscale = imageDoc.Xscale;
            tempDoc.Yscale = imageDoc.Yscale;
            tempDoc.Longitude = imageDoc.Longitude;
            tempDoc.Latitude = imageDoc.Latitude;
            // A group ID missing from the map leaves tempDoc's GroupID at the value a new
            // ProjImageDoc starts with.
            if (matchedGroupIDs.ContainsKey(oldGrpID))
              tempDoc.GroupID = matchedGroupIDs[oldGrpID];
            completer.CompleteTask();
          }
        })
        .Next(completer =>
        {
          SysAction.RunAction(onComplete, tempDoc);
        }).Start();
    }

    private static void SaveOneImage([NotNull] ProjImageDoc imageDoc, 
                                     [NotNull] ProjImagesDoc destDoc, 
                                     [NotNull] Dictionary<int, int> matchedGroupIDs, 
                                     EstData srcEstData, 
                                     EstData destEstData, 
                                     Action onComplete)
    {
      CopyImageDocAsync(imageDoc, matchedGroupIDs, srcEstData, destEstData, (tempDoc)=>
        {
          // The ID is taken from the destination when the copy finishes, so it does not collide
          // with IDs already present.
          int nextID = destDoc.NextAvailID;
          tempDoc.ID = nextID;
          destDoc.Add(tempDoc);
          SysAction.RunAction(onComplete);
        });
    }

    /// <summary>
    /// Aerials are copied first so matchedGroupIDs is filled before images and underlays are
    /// remapped. The image chain is started, and the underlay loop follows Start in the same call.
    /// </summary>
    private static void SaveImages(int startDocIdx, int docCount, [NotNull]EstData srcEstData, [NotNull]EstData destEstData, Action onComplete)
    {
      Dictionary<int, int> matchedGroupIDs = new Dictionary<int, int>();
      AddToAerialIfNeeded(srcEstData, destEstData, ref matchedGroupIDs);
      ProjImagesDoc srcDoc = srcEstData.Images;
      ProjImagesDoc destDoc = destEstData.Images;
      AsyncTask.Begin()
        .ForEach(srcDoc.Cast<ProjImageDoc>(), (imageDoc,completer)=>
          {
            if (imageDoc != null)
            {
              SaveOneImage(imageDoc, destDoc, matchedGroupIDs, srcEstData, destEstData, completer.Continue);
            }
            else
              completer.Continue();
          })
        .Next(completer =>
          {
            SysAction.RunAction(onComplete);
            completer.CompleteTask();
          }).Start();
      bool doSketchInfoModifiedCheck = false;
      Sketch.CoreInterface.ISketchUnderlayImage doc = null;
      foreach (Ixrerio.Data.ProjDoc.SketchUnderlayImageDoc oldDoc in srcEstData.SketchUnderlayImages)
      {
        // A null result from AddImportedUnderlayImage yields -1 as the new ID.
        long newID = destEstData.SketchHost.AddImportedUnderlayImage(oldDoc.Image, -1)?.UnderlayID ?? -1;
        if(destEstData.SketchHost.GetImportedUnderlayImage(newID, out doc))
        {
          int newGroupID = oldDoc.GroupID;
          if (matchedGroupIDs.ContainsKey(newGroupID))
            newGroupID = matchedGroupIDs[newGroupID];

          doc.GroupID = newGroupID;
          doc.Latitude = oldDoc.Latitude;
          doc.Longitude = oldDoc.Longitude;
        }

        long oldID = oldDoc.UnderlayID;
        // When the underlay's ID changed, the sketch documents in this project's range, given as
        // startDocIdx and docCount (for example 5 and 1), are told to replace the old ID with the
        // new one.
        if (oldID != newID)
        {
          destEstData.SketchDocument.UnderlayImageModified(startDocIdx, docCount, oldID, newID);
          doSketchInfoModifiedCheck = true;
        }
      }


      // Sketch info is saved once after the loop, and only if at least one underlay ID changed.
      if (doSketchInfoModifiedCheck)
        destEstData.SavbrimeRelInfo(false);
    }
    #endregion

    /// <summary>
    /// Copies the sketch print flags from the source so a new estimate prints sketches the same
    /// way.
    /// </summary>
    private void MergbrimeRelPrintOptionsFromSource([NotNull]EstData estimate)
    {
      SketchOptSettings estSettings = estimate.Setting.SktOpts;
      SketchOptSettings srcSettings = _sourceProject.Setting.SktOpts;
      estSettings.PrintExistLevImgs = srcSettings.PrintExistLevImgs;
      estSettings.PrintCarpetRollCut = srcSettings.PrintCarpetRollCut;
      estSettings.PrintDeckFramingTakeoff = srcSettings.PrintDeckFramingTakeoff;
      estSettings.PrintFloorFramingTakeoff = srcSettings.PrintFloorFramingTakeoff;
      estSettings.PrintFlooringTakeoff = srcSettings.PrintFlooringTakeoff;
      estSettings.PrintFtgsFoundationTakeoff = srcSettings.PrintFtgsFoundationTakeoff;
      estSettings.PrintProposedLevImgs = srcSettings.PrintProposedLevImgs;
      estSettings.PrintRoofFramingTakeoff = srcSettings.PrintRoofFramingTakeoff;
      estSettings.PrintStaircaseFramingTakeoff = srcSettings.PrintStaircaseFramingTakeoff;
      estSettings.PrintWallFramingTakeoff = srcSettings.PrintWallFramingTakeoff;
      estSettings.PrintWFImgs = srcSettings.PrintWFImgs;
      estSettings.PrintWithoutDimensions = srcSettings.PrintWithoutDimensions;
    }

    /// <summary>
    /// Copies the line item prefix settings from the source to the new estimate.
    /// </summary>
    private void MergeLineItemPrintOptionsFromSource([NotNull]EstData estimate)
    {
      LINPrefixSetting estSettings = estimate.Setting.LinPrefixOpts;
      LINPrefixSetting srcSettings = _sourceProject.Setting.LinPrefixOpts;
      estSettings.PrefixReplace = srcSettings.PrefixReplace;
      estSettings.PrefixRemove = srcSettings.PrefixRemove;
      estSettings.PrefixRAndR = srcSettings.PrefixRAndR;
      estSettings.PrefixDAndR = srcSettings.PrefixDAndR;
      estSettings.PrefixMaterialOnly = srcSettings.PrefixMaterialOnly;
      estSettings.PrefixInstallOnly = srcSettings.PrefixInstallOnly;
      estSettings.PrefixRepair = srcSettings.PrefixRepair;
    }

    /// <summary>
    /// The source's attachments are copied only for a new destination, since otherwise it already
    /// is the destination; merge projects always contribute, and null entries are skipped.
    /// </summary>
    private void MergeAttachments([NotNull]EstData estimate)
    {
      if (_info.MergeToNew && _sourceProject != null)
      {
        SaveAttachments(_sourceProject.Attachments, estimate.Attachments);
      }

      foreach (EstData ed in _mergeProjects)
      {
        if (ed != null)
        {
          SaveAttachments(ed.Attachments, estimate.Attachments);
        }
      }
    }

    private void MergeCustomDocs([NotNull]EstData estimate)
    {
      if (_info.MergeToNew && _sourceProject != null)
      {
        SaveCustomDocs(_sourceProject.AttachedDocs, estimate.AttachedDocs);
      }

      foreach (EstData ed in _mergeProjects)
      {
        if (ed != null)
        {
          SaveCustomDocs(ed.AttachedDocs, estimate.AttachedDocs);
        }
      }
    }

    /// <summary>
    /// Walks the source with GetFirst and GetNext until current is null; each copy gets the
    /// destination's next free ID before being added.
    /// </summary>
    private static void SaveAttachments([NotNull]AttachmentsDoc sourceDoc, [NotNull]AttachmentsDoc destDoc)
    {
      AttachmentDoc current;
      sourceDoc.GetFirst(out current);
      while (current != null)
      {
        AttachmentDoc newAttach = new AttachmentDoc(current);
        newAttach.ID = destDoc.NextAvailID;
        destDoc.Add(newAttach);
        sourceDoc.GetNext(ref current);
      }
    }

    /// <summary>
    /// Same walk as SaveAttachments, applied to custom documents.
    /// </summary>
    private static void SaveCustomDocs([NotNull]AttachedDocuments sourceDoc, [NotNull]AttachedDocuments destDoc)
    {
      AttachedDocument current;
      sourceDoc.GetFirst(out current);
      while (current != null)
      {
        AttachedDocument newCustom = new AttachedDocument(current);
        newCustom.ID = destDoc.NextAvailID;
        destDoc.Add(newCustom);
        sourceDoc.GetNext(ref current);
      }
    }
    /// <summary>
    /// Items are filtered by category before conversion. New groups are extracted after the
    /// destination's current last group, and remapData collects the ID mapping that UpdatbrimeRel
    /// needs.
    /// </summary>
    private void PasteContainer([NotNull] TransferContainerDoc container, [NotNull]EstData dest, [NotNull] SysSortedList<int, ItemRemapData> remapData)
    {
      RemoveItemsOnCategories(container);
      dest.ConvertToXSS(container);
      GroupingDoc lastGrp;
      // A root with no child groups leaves lastGrpID at 0.
      dest.RootGroup.GetLast(out lastGrp);
      int lastGrpID = 0;
      if (lastGrp != null)
        lastGrpID = lastGrp.ID;
      dest.ExtractGrpSubTrees(dest.RootGrpID, lastGrpID, container, remapData);
      dest.InsertLineItems(container, remapData, true, false);
    }
    /// <summary>
    /// Returns the number of sketch document elements appended to dest, or 0 when there is no
    /// state. A temporary estimate takes eData's sketch element and goes through
    /// Hook.FixGrpAndItemIDs with the remap data, parent group and root code before its DOM is
    /// read.
    /// </summary>
    private int UpdatbrimeRel([NotNull]EstData dest, [NotNull]EstData eData, SysSortedList<int, ItemRemapData> remapData, int parentGrpID)
    {
      eData.LoadSketchDocumentIfExists();

      if (_xm8State != null)
      {
        EstData newEData = new EstData(_xm8State);
        newEData.SketchElement = eData.SketchElement;
        Hook.FixGrpAndItemIDs(newEData, remapData, parentGrpID, eData.RootGroup.Code);
        ScaledXML.Document destDoc = dest.GetDOM();
        ScaledXML.Element destSketchDocsElem = XactDoc.FindXMLChildElement(destDoc.HeadElement, SKETCH_DOCUMENTS);
        // Either document may lack a SKETCHDOCUMENTS element, so one is created under the head
        // element; this lets the loop below run and count zero.
        if (destSketchDocsElem == null)
        {
          destSketchDocsElem = destDoc.CreateElement(SKETCH_DOCUMENTS);
          destDoc.HeadElement.AppendChild(destSketchDocsElem);
        }

        ScaledXML.Document srcDoc = newEData.GetDOM();
        ScaledXML.Element sketchDocsElem = XactDoc.FindXMLChildElement(srcDoc.HeadElement, SKETCH_DOCUMENTS);
        if (sketchDocsElem == null)
        {
          sketchDocsElem = srcDoc.CreateElement(SKETCH_DOCUMENTS);
          srcDoc.HeadElement.AppendChild(sketchDocsElem);
        }

        int sketchDocCount = 0;
        // Each child is both counted and appended, so three child elements return 3 and add three
        // documents to dest.
        for (ScaledXML.Element elem = sketchDocsElem.FirstChild; elem != null; elem = elem.NextSib)
        {
          sketchDocCount++;
          destSketchDocsElem.AppendChildFromOtherDoc(elem);
        }

        return sketchDocCount;
      }

      return 0;
    }

    /// <summary>
    /// Rewrites sketch document names through the DOM bytes; a null result leaves the DOM
    /// unchanged.
    /// </summary>
    private static void UpdatbrimeRelDocNames([NotNull]EstData eData)
    {
      byte[] domBytes;
      eData.GetDOM().Write(out domBytes, false, true);
      byte[] renamed = eData.SketchDocument.UpdatbrimeRelDocNames(domBytes);
      if (renamed != null)
        eData.GetDOM().ReadFromBuffer(renamed);
    }

    /// <summary>
    /// Keeps only items in the selected categories by building a new item list and swapping it into
    /// the container. Items with Act "&amp;" are adjusted according to whether "DMO" is selected.
    /// </summary>
    private void RemoveItemsOnCategories([NotNull]TransferContainerDoc doc)
    {
      // With all categories selected nothing is filtered.
      if (_info.AllCats)
        return;
      bool containsDMO = _info.CatsToMerge.Contains("DMO");
      TransferContainerDoc newContainer = new TransferContainerDoc();
      TransferItemsDoc newItems = newContainer.Items;
      newItems.RemoveAll();
      TransferItemDoc item;
      doc.Items.GetFirstItem(out item);
      while (item != null)
      {
        bool catContained = _info.CatsToMerge.Contains(item.Cat);
        // For profile code "2T" only category membership counts; for any other code, items with
        // Act "&" follow the cases below.
        if (_sourceProject.Info.ProfileCode != "2T")
        {
          if (item.Act == "&")
          {
            // Worked cases for "&": if DMO is selected and the category is not, the item is kept
            // with Act "-" and its "+" activity removed. If DMO is not selected and the category
            // is, it is kept with Act "+" and "-" removed. If both are selected it is kept
            // unchanged, and if neither is selected it is dropped.
            if (containsDMO && !catContained)
            {
              item.Act = "-";
              item.ItemActivities.Remove("+");
              newItems.AddFromOtherContainer(item);
            }
            else if (!containsDMO && catContained)
            {
              item.Act = "+";
              item.ItemActivities.Remove("-");
              newItems.AddFromOtherContainer(item);
            }
            else if (catContained)
              newItems.AddFromOtherContainer(item);
          }
          else if (catContained)
          {
            newItems.AddFromOtherContainer(item);
          }
        }
        else if (catContained) 
        { 
          newItems.AddFromOtherContainer(item);
        }

        doc.Items.GetNextItem(ref item);
      }

      // The container's items are replaced by the filtered set in place, so the caller's container
      // is changed.
      doc.Items.RemoveAll();
      doc.Items.Assign(newItems);
    }

    /// <summary>
    /// Overwrites the estimate's root group Desc and Code with its project code before export.
    /// GetNewGrpIDForEstimate relies on that code to find the pasted group, then the whole tree is
    /// converted asynchronously and the container is passed to onComplete.
    /// </summary>
    private static void ConstructContainer([NotNull]EstData ed, Action<TransferContainerDoc> onComplete)
    {
      TransferContainerDoc container = new TransferContainerDoc();
      ed.RootGroup.Desc = ed.Info.ProjCode;
      ed.RootGroup.Code = SketchClient.GetValidCodeFromName(ed.Info.ProjCode);
      ed.AddGrpTreeToContainer(ed.RootGrpID, container);
      ed.ConvertAwayFromXSSAsync(container,()=>SysAction.RunAction(onComplete, container),false);
    }
  }
}
