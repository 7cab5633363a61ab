/*
 * Turns an estimate's grouping tree into an XC transfer document and queues attachment files to be
 * copied into XSS storage. ExportEstimateToXCTransfer first fetches an XSS key and then a host,
 * and builds the storage client from them. If cleaning or replacement items are included, it fills
 * the header fields and walks the groupings recursively from the top one. Each item either becomes
 * an XCTransferItem or is folded into a running cleaning total. Sound and image attachments add
 * copy requests to shared fields. These requests are sent in one batch once the walk ends.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Core.Busi;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;

using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Extensions;

using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

using Jalterel.Core.ResourceStrings.Data;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

using Xss.Busi;
using ItemAutoCreatedType = Ixrerio.Data.ProjDoc.ItemAutoCreatedType;
using ItemFlags = Ixrerio.Busi.Transfer.ItemFlags;

namespace Ixrerio.Busi
{
#pragma warning disable 1591
  /// <summary>
  /// Exports an estimate to XC Transfer Doc
  /// </summary>
  public class XCTransferExport
  {
    /// <summary>
    /// In summary mode, adds the item's "+" activity values to a running PriceDoc, creating it on
    /// the first call, and counts the item. Outside summary mode it returns false and changes
    /// nothing.
    /// </summary>
    public bool AddCleaningItemToSummary([NotNull] TransferItemDoc item)
    {
      if (_cleaningAsSummary)
      {
        if (_cleaningActivity == null)
        {
           _cleaningActivity = new PriceDoc();
           _cleaningActivity.AddValues(item.ItemActivities.FindActivityCreateIfNeeded("+"));
        }
        else
        {
          _cleaningActivity.AddValues(item.ItemActivities.FindActivityCreateIfNeeded("+"));
          item.ItemActivities.FindActivityCreateIfNeeded("+");
        }

        _cleaningItemsCount++;
        return true;
      }
      return false;
    }


    /// <summary>
    /// Set by InitializeXSS, which must run before CopyFilesAsync is reached.
    /// </summary>
    [NotNull] private XactStorageServiceClient XSSClient { get; set; }

    /// <summary>
    /// For example, name "a.jpg" with ProjCode "P1" gives "InventoryExports/P1/a.jpg". This same
    /// string is also the copy destination in PrepAttachmentForCopy.
    /// </summary>
    public string GetXCTransferAttachemntPath(string name)
    {
      return $"{XSS_EXPORT_ROOT_FOLDER}/{_estData.EstimateDoc.Info.ProjCode}/{name}";
    }

    /// <summary>
    /// The setter ANDs the new value in under a lock, so once the flag is false it stays false.
    /// Assigning true never resets it.
    /// </summary>
    public bool EverythingFine
    {
      get { return _everythingFine; }
      set
      {
        lock (this)
        {
          _everythingFine &= value;
        }
      }
    }

    /// <summary>
    /// Builds the single line that stands in for every cleaning item when summary mode is on.
    /// Otherwise it returns an empty item.
    /// </summary>
    [NotNull]
    public XCTransferItem GetCleaningSummaryItem()
    {
      if (_includeCleaning && _cleaningAsSummary)
      {
        var si = new XCTransferItem
        {
          Desc = $"Summary of Cleaning Costs"
        };

        // If no cleaning item was seen, PriceDoc keeps the default from the constructor.
        if (_cleaningActivity != null)
        {
          si.PriceDoc = _cleaningActivity;
        }

        si.Attachments.Add(new XCTransferAttachment()
        {
          Type = XCTransferAttachmentTypeEnum.Text,
          Note = $"Number of items cleaned: {_cleaningItemsCount}"
        });

        // The category is the one carrying the cleaning tag. The selector comes from the
        // translator's misc selector, chosen by whether the price list is English-based.
        var cleaningCategoryDoc = _edpl.PL.PLDoc.Categories.GetDocWithTag(CategoryTag.Cleaning);
        si.Cat = cleaningCategoryDoc.Code;
        si.Sel = _edpl.Translator.GetMiscSelector(_edpl.NonEnglishBasedPL());
        si.Qty = 1.0;
        si.ItemAddedSource = SourceEnum.Generated;

        return si;

      }

      return new XCTransferItem();

    }

    public void InitializeXSS(string key, string uri)
    {
      // KeyId is built from the estimate's profile code, for example profile "ABC" gives
      // "Ixrerio_ABC".
      var credentials = new XssCredentials
      {
        Base64Key = key,
        KeyId = $"Ixrerio_{_estData.EstimateDoc.Info.ProfileCode}"
      };

      XSSClient = new XactStorageServiceClient(credentials, uri);
    }

    public void ExportEstimateToXCTransfer(Action<XCTransferDoc, bool> onComplete)
    {
      // The key lookup completes before the host lookup starts. Everything below runs inside the
      // host callback.
      XssCacheBase.GetXssKey(_estData.Xm8State, _estData.EstimateDoc.Info.ProfileCode, k =>
      {
        MILUtils.GetXssQueryHostAsync(_estData.Xm8State, u =>
        {
          InitializeXSS(k, u);

          // _doc must exist before the walk, because PrepAttachmentForCopy reads its XssConfig.
          _doc = new XCTransferDoc();
          var success = false;
          if (_includeCleaning || _includeReplacementItems)
          {
            _doc.PriceListUsed = _estData.EstimateDoc.Prm.PriceList;
            _doc.TaxJurisdiction = _estData.EstimateDoc.Prm.Jurisdiction;
            _doc.InsuredInfo.InsuredName = _estData.EstimateDoc.Contacts.Client.Name;
            _doc.InsuredInfo.ClaimNumber = _estData.EstimateDoc.Adm.CoverageLossInfo.Claim;
            // The bucket has to be set before ExportGroupingsToXCTransfer runs, since each queued
            // copy uses it as DestinationBucket.
            _doc.XssConfig = new XssConfig
            {
              XssBucket = EXPORT_BUCKET
            };


            success = ExportGroupingsToXCTransfer(_doc.Inventory);

            if (success && _cleaningAsSummary)
            {
              // The summary item is appended to the first top-level group, which is the group
              // built from grouping 1.
              _doc.Inventory.Groups[0].Items.Add(GetCleaningSummaryItem());
            }
          }

          // When copies are queued, onComplete gets the copy response's Success and not the
          // export's own result.
          if (_filesToCopy.Files.Count > 0)
          {
            XSSClient.CopyFilesAsync(_filesToCopy, true, response =>
            {
              SysAction.RunAction(onComplete, _doc, response.Success);
            });
          }
          else
          {
            SysAction.RunAction(onComplete, _doc, success);
          }
        });
      });
    }



    /// <summary>
    /// Uses the grouping with id 1 as the root. If it isn't found, nothing is added and the method
    /// still returns true.
    /// </summary>
    public bool ExportGroupingsToXCTransfer([NotNull] Inventory root)
    {
      GroupingDoc top;

      if (_estData.EstimateDoc.Get(1, out top))
      {
        Group grouping;

        if (!ExportGroupingToXCTransfer(top, out grouping) || grouping == null)
        {
          return false;
        }

        root.Groups.Add(grouping);
      }

      return true;
    }

    /// <summary>
    /// Recursive. Level-1 groupings are named after the project code and deeper ones after their
    /// own Desc. The walk stops early once EverythingFine is false.
    /// </summary>
    public bool ExportGroupingToXCTransfer([NotNull] IGroupingDoc current, out Group grouping)
    {

      if (!EverythingFine)
      {
        grouping = null;
        return false;
      }

      XCTransferItem itemDoc = null;

      grouping = new Group() {
        Name =  current.Level(_estData.EstimateDoc) == 1 ? _estData.EstimateDoc.Info.ProjCode : current.Desc
      };

      ItemNoteDoc note = null;
      ItemSoundDoc sound = null;
      ItemImageDoc image = null;
      ITransferContainerWithItem tid = null;

      // Attached entries (notes, sounds, images) that follow an item become attachments of the
      // most recently exported XCTransferItem. If that item produced none, they fall through to
      // the normal item path below.
      foreach (var item in current.Items.Items)
      {
        if (item != null && item.Attached && itemDoc != null)
        {
          var att = new XCTransferAttachment();
          switch (item.Type)
          {
            case Jalterel.Core.Project.ItemDocType.Text:
              att.Type = XCTransferAttachmentTypeEnum.Text;
              if (item.GetNote(out note) && note != null)
              {
                var desc = note.Text;
                if (item.ItemAutoCreated == ItemAutoCreatedType.OrigDescItemNote)
                {
                  att.OriginalDescription = true;
                  // Drops as many leading characters as the ORIGINAL_DESC resource text has when
                  // formatted with no argument. The note then keeps only the text after that
                  // prefix.
                  desc = desc.Substring(RS.ORIGINAL_DESC(string.Empty).Length);
                }

                att.IsInternal = note.InternalNote;
                att.Note = desc;
              }
              break;
            case Jalterel.Core.Project.ItemDocType.Sound:
              {
                att.Type = XCTransferAttachmentTypeEnum.Sound;
                if (item.GetSound(out sound))
                {
                  att.Note = sound.Desc;
                  // The sound and image branches also queue a file copy to the same XSS path that
                  // is stored on the attachment.
                  att.XssPath = GetXCTransferAttachemntPath(sound.GetSoundFile());
                  att.DateRecorded = sound.DateTaken;
                  PrepAttachmentForCopy(sound.GetSoundFile(), att);
                }
              }
              break;
            case Jalterel.Core.Project.ItemDocType.Image:
              {
                att.Type = XCTransferAttachmentTypeEnum.Image;
                if (item.GetImage(out image))
                {
                  att.Note = image.Desc;
                  att.XssPath = GetXCTransferAttachemntPath(image.GetImageFile());
                  att.DateTaken = image.DateTaken;
                  att.Name = image.Type;
                  att.TakenBy = image.TakenBy;
                  PrepAttachmentForCopy(image.GetImageFile(), att);
                }
              }
              break;
            default:
              att.Type = XCTransferAttachmentTypeEnum.Unknown;
              break;
          }

          itemDoc.Attachments.Add(att);
          continue;
        }

        // tid is passed by ref and reused on every iteration.
        _estData.GetTransferItem(item, ItemFlags.Cat | ItemFlags.NotNeeded | ItemFlags.ItemConditionNotNeeded, ref tid);




        // A false result here would abandon the whole grouping. The shown
        // ExportItemToXCTransferItem always returns true, and skipped items come back as null.
        if (!ExportItemToXCTransferItem((TransferItemDoc)tid.Item, out itemDoc))
        {
          return false;
        }

        if (itemDoc != null)
        {
          grouping.Items.Add(itemDoc);
        }
      }

      // A child that fails or yields null is simply left out, and the parent still returns true.
      foreach (var childGrouping in current.GroupingItems)
      {
        Group childGroup;
        if (ExportGroupingToXCTransfer(childGrouping, out childGroup) && childGroup != null)
        {
          grouping.Groups.Add(childGroup);
        }
      }

      return true;
    }

    private void PrepAttachmentForCopy(string fileName, XCTransferAttachment attachment)
    {
      // The source path lies under the cache subfolder and bucket for this estimate's profile and
      // project GUID.
      var sourcePath = Path.Combine(_cacheId.SubDirPath, fileName);
      var copyFile = new CopyFileRequest
      {
        SourceBucket = _cacheId.BucketName,
        SourcePath = sourcePath,
        DestinationBucket = _doc.XssConfig.XssBucket,
        DestinationPath =  attachment.XssPath
      };

      _filesToCopy.Files.Add(copyFile);
      // Dictionary.Add throws if the same source path is queued twice.
      _fileNames.Add(sourcePath, fileName);
    }

    public bool ExportItemToXCTransferItem([NotNull] TransferItemDoc item, out XCTransferItem xcTransferItem)
    {
      xcTransferItem = null;
      // Only contents items with a non-blank Act are exported. All other items leave
      // xcTransferItem null.
      if (item.IsContentsItem(item.Container, _estData.GetGeneralDataProvider(), _edpl.Translator, _edpl.ED.EstimateDoc.EmbeddedPL.NonEnglishBased) && !string.IsNullOrWhiteSpace(item.Act))
      {
        // Cleaning items are exported only when cleaning is included. In summary mode they add to
        // the summary total and produce no line of their own.
        if (IsCleaningItem(item) && _includeCleaning)
        {
          if (_cleaningAsSummary)
          {
            AddCleaningItemToSummary(item);
          }
          else
          {
            CopyItemToDoc(item, out xcTransferItem);
          }
        }

        // Non-cleaning items are copied only when replacement items are included.
        if (!IsCleaningItem(item) && _includeReplacementItems)
        {
          CopyItemToDoc(item, out xcTransferItem);
        }
      }


      return true;
    }

    private void CopyItemToDoc([NotNull] TransferItemDoc item, out XCTransferItem doc)
    {
      doc = new XCTransferItem();
      doc.Condition = item.DeprecCondition;
      doc.DeprecType = item.DeprecType;
      doc.Depreciation = item.Deprec;
      doc.NonRecoverable = !item.Recoverable;
      // MaterialCost is read from the PriceDoc after the activity values are added. For example,
      // MatNCS 10 and MatCS 2 give 12.
      doc.PriceDoc.AddValues(item.ItemActivities.FindActivityCreateIfNeeded("+"));
      doc.MaterialCost = doc.PriceDoc.MatNCS + doc.PriceDoc.MatCS;
      doc.ReportedCost = item.ReportedCost;
      doc.Cat = item.Cat;
      doc.Sel = item.Sel;
      doc.Age = item.Age;
      doc.Desc = item.Desc;
      doc.Qty = item.Qty;
      doc.Tags = item.Tags.ToString();
      doc.Exempt = !item.Taxable;
      doc.IsMarkedForReplacement = item.MarkedForReplacement;
      doc.SalvageType = item.SalvageType;
      doc.SalvageAmount = item.SalvageAmount;
      doc.Sublimit = item.SubLimitCoverageName;
      doc.ItemAddedSource = item.ItemAddedSource;
      doc.Source = item.Source;
      doc.OriginalVendor = item.OriginalVendor;
      doc.LifeExpectancy = item.LifeExpectancy;
    }

    /// <summary>
    /// An item counts as cleaning when its category carries the cleaning tag in the estimate.
    /// </summary>
    private bool IsCleaningItem([NotNull] TransferItemDoc item)
    {
      return _estData.EstimateDoc.CategoryHasTag(item.Cat, CategoryTag.Cleaning);
    }

    private Ixrerio.Busi.XssCache.XssCacheBase.CacheID _cacheId;

    /// <summary>
    /// These accumulate over the whole walk and are consumed once by the batch copy in
    /// ExportEstimateToXCTransfer.
    /// </summary>
    [NotNull] readonly CopyFilesRequest _filesToCopy = new CopyFilesRequest {Files = new List<CopyFileRequest>()};
    [NotNull] readonly Dictionary<string, string> _fileNames = new Dictionary<string, string>();

    /// <summary>
    /// Running total for the cleaning summary. It stays null until the first cleaning item arrives
    /// in summary mode.
    /// </summary>
    private PriceDoc _cleaningActivity;
    private XCTransferDoc _doc;
    private int _cleaningItemsCount;

    [NotNull] private readonly EstData _estData;
    [NotNull] private readonly EDPL.EDPL _edpl;
    private bool _everythingFine;

    private readonly bool _includeCleaning;
    private readonly bool _includeReplacementItems;
    private readonly bool _cleaningAsSummary;

    private const string EXPORT_BUCKET = "XCExport";

    private const string XSS_EXPORT_ROOT_FOLDER = "InventoryExports";

    public XCTransferExport([NotNull] EDPL.EDPL edpl, bool includeCleaning, bool includeReplacementItems, bool cleaningAsSummary)
    {
      _includeCleaning = includeCleaning;
      _includeReplacementItems = includeReplacementItems;
      // Summary mode needs cleaning included. For example, cleaningAsSummary true with
      // includeCleaning false leaves it false.
      _cleaningAsSummary = cleaningAsSummary & includeCleaning;
      _estData = edpl.ED;
      _edpl = edpl;
      _cacheId = new XssCacheBase.CacheID
      {
        ProfileCode = _edpl.ED.EstimateDoc.Info.ProfileCode,
        Guid = _edpl.ED.EstimateDoc.Info.ProjectGUID
      };
      // Starts true so the walk can proceed until some caller sets it to false.
      _everythingFine = true;

    }
  }
}
