/*
 * Gathers locally stored items of a requested transfer data type and turns them into smart-list
 * rows for sending, handing results to caller-supplied delegates instead of returning them. A
 * caller passes an XfrDataType; GetSmartlistRows and GetPagedSmartListRow map it to a data group
 * with XfrData.GetDataGroup, query the matching table reached through the shared IXm8State, and
 * run the static row converters lower in the class over each result item. The table queries take
 * callbacks, so results, and most failures or mismatches, reach the caller through
 * SysAction.RunAction on onComplete. The company-header and model-statement groups first build a
 * profile code-to-name dictionary and only then query their table, so each row can carry a
 * readable profile name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
    /// <summary>
    /// The data transfer methods that discover local selection items for transfer
    /// </summary>
    public class DataTransferSelectionRetriever : IDataTransferSelectionRetriever
    {
        /// <summary>
        /// The only instance state, read by every public query. When it is null, each public method
        /// completes at once with a null result (plus the unchanged paging parameters for the paged
        /// query) and touches no table.
        /// </summary>
        private IXm8State _xm8State;
        
        /// <summary>
        /// Constructs a new DataTransferSelectionRetriever
        /// </summary>
        /// <param name="xm8State"></param>
        public DataTransferSelectionRetriever(IXm8State xm8State)
        {
            // Stored as given with no null check; the null case is handled later by each query
            // method.
            _xm8State = xm8State;
        }

        /// <summary>
        /// Retrieve rows of the given type to be sent, based on local queries
        /// </summary>
        /// <param name="instance">the instance ID to return the data in</param>
        /// <param name="xIdNum">the application session ID</param>
        /// <param name="type">the type of data to query</param>
        /// <param name="onComplete">a delegate to be called with the query results</param>
        public void GetSmartlistRows<T>(int instance, long xIdNum, XfrDataType type, Action<IEnumerable<T>> onComplete)
            where T : ISmartListRow
        {
            // We need to pass in the type parameter, because when it's upcast
            // to an interface the compiler no longer knows its effective type.
            if (_xm8State == null)
            {
                SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                return;
            }
            // Both table sets and the instance data are captured up front because several cases
            // below need them. The data type is mapped to a group, and each handled group requires
            // T to be exactly the row type that group produces. A mismatch completes with null.
            // The switch has no default, so a group not listed here returns without invoking
            // onComplete.
            var xm8Tables = _xm8State.Xm8Tables;
            var coreTables = _xm8State.CoreTables;
            var instanceData = coreTables.InstanceData;
            var group = XfrData.GetDataGroup(type);
            switch (group)
            {
                case XfrDataGroupEnum.CompanyHeader:
                    {
                        if (typeof(T) != typeof(CompanyHeaderRow))
                        {
                            // This break sits inside the case's brace block but still leaves the
                            // whole switch, so the table query below is skipped after the null
                            // result is delivered.
                            SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                            break;
                        }

                        // The cast to T cannot fail here because T was just checked to equal
                        // CompanyHeaderRow. A null row set from the helper is passed on as null
                        // rather than as an empty sequence.
                        GetCompanyHeaderData(_xm8State, (rows) => SysAction.RunAction<IEnumerable<T>>(onComplete, rows != null ? rows.Cast<T>() : null));
                    }

                    break;

                case XfrDataGroupEnum.ModelOpenStatement:
                    {
                        if (typeof(T) != typeof(ModelStatementRow))
                        {
                            SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                            break;
                        }

                        // Same pattern as the company-header case: T is known to be
                        // ModelStatementRow, so Cast<T> only changes the static type, and null
                        // rows stay null.
                        GetModelOpenStatementData(_xm8State, (rows) => SysAction.RunAction<IEnumerable<T>>(onComplete, rows != null ? rows.Cast<T>() : null));
                    }

                    break;

                case XfrDataGroupEnum.Macro:
                    {
                        if (typeof(T) != typeof(MacroSLRow))
                        {
                            SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                            break;
                        }

                        // Null entries are filtered out before conversion. The Where/Select/Cast
                        // chain is deferred, so MacroItemToRow runs only when the caller
                        // enumerates the result, and runs again on every further enumeration.
                        xm8Tables.Macro.GetSelectionItemsAsync(Core.Data.LabelFilters.All, (List<MacroSelectionItem> items) => {
                            var macroRows = items.Where((MacroSelectionItem item) =>
                            {
                                return item != null;
                            }).Select((MacroSelectionItem item) =>
                            {
                                return MacroItemToRow(item, _xm8State);
                            });

                            SysAction.RunAction<IEnumerable<T>>(onComplete, macroRows.Cast<T>());
                        });
                    }

                    break;

                case XfrDataGroupEnum.SketchTemplate:
                    {
                        if (typeof(T) != typeof(SketchTemplateSLRow))
                        {
                            SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                            break;
                        }

                        // Sketch templates come from the same table set as macros, but this query
                        // takes no label filter; nulls are dropped and conversion is deferred
                        // until enumeration.
                        xm8Tables.SketchTemplate.GetSelectionItemsAsync((List<SketchTemplateSelectionItem> items) => {
                            var sketchTemplateRows = items.Where((SketchTemplateSelectionItem item) =>
                            {
                                return item != null;
                            }).Select((SketchTemplateSelectionItem item) =>
                            {
                                return SketchTemplateItemToRow(item);
                            });

                            SysAction.RunAction<IEnumerable<T>>(onComplete, sketchTemplateRows.Cast<T>());
                        });
                    }

                    break;

                case XfrDataGroupEnum.ReportTemplate:
                    {
                        if (typeof(T) != typeof(ReportTemplateSLRow))
                        {
                            SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                            break;
                        }

                        // Report templates come from the core tables, not the application tables,
                        // and are limited to the state's company type; the name and template-type
                        // arguments are passed as null.
                        coreTables.ReportTemplate.GetSelecitonItemsAsync(new CompanyTypeEnum?(_xm8State.CompanyType), (string)null, (TemplateTypeEnum[])null, (List<ReportTemplateSelectionItem> items) => {
                            var reportTemplateRows = items.Where((ReportTemplateSelectionItem item) =>
                            {
                                return item != null;
                            }).Select((ReportTemplateSelectionItem item) =>
                            {
                                return ReportTemplateItemToRow(item);
                            });

                            SysAction.RunAction<IEnumerable<T>>(onComplete, reportTemplateRows.Cast<T>());
                        });
                    }

                    break;

                case XfrDataGroupEnum.PLFilter:
                    {
                        if (typeof(T) != typeof(PLFilterSLRow))
                        {
                            SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                            break;
                        }

                        // The price-list filter query receives a null type list; each non-null
                        // item becomes a row carrying only its name and system flag.
                        xm8Tables.PriceListFilter.GetSelectionItemsAsync((List<PLFilterTypeEnum>)null, (ObservableCollection<PriceListFilterSelectionItem> items) => {
                            var plFilterRows = items.Where((PriceListFilterSelectionItem item) =>
                            {
                                return item != null;
                            }).Select((PriceListFilterSelectionItem item) =>
                            {
                                return PriceListFilterItemToRow(item, _xm8State);
                            });

                            SysAction.RunAction<IEnumerable<T>>(onComplete, plFilterRows.Cast<T>());
                        });
                    }

                    break;

                case XfrDataGroupEnum.ProcessActivity:
                    {
                        if (typeof(T) != typeof(ActivityImportSLRow))
                        {
                            SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                            break;
                        }

                        // Unlike the other selection cases, no null filter is applied to items,
                        // and ActivityProcessItemToRow returns null for an item with no Process,
                        // so the delivered sequence can contain null entries.
                        xm8Tables.ProcessActivity.GetSelectionItemsAsync((string)null, (ObservableCollection<ProcessActivitySelectionItem> items) => {
                            var importRows = items.Select((ProcessActivitySelectionItem item) =>
                            {
                                return ActivityProcessItemToRow(item, _xm8State);
                            });

                            SysAction.RunAction<IEnumerable<T>>(onComplete, importRows.Cast<T>());
                        });
                    }

                    break;

                case XfrDataGroupEnum.NoteTemplate:
                    {
                        if (typeof(T) != typeof(XfrNoteTemplateSLRow))
                        {
                            SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                            break;
                        }
                        // Note templates are stored as raw byte blobs in instance data. Each blob
                        // is loaded into a NoteTemplateDoc and converted at once, so this case
                        // builds its rows eagerly rather than through a deferred LINQ chain.
                        coreTables.InstanceData.GetListAsync(InstanceDataType.NoteTemplate, (ObservableCollection<string>)null, (ObservableCollection<byte[]> items) =>
                        {
                            ObservableCollection<XfrNoteTemplateSLRow> noteRows = new ObservableCollection<XfrNoteTemplateSLRow>();
                            foreach (var noteBytes in items)
                            {
                                NoteTemplateDoc noteTemplate = new NoteTemplateDoc();
                                noteTemplate.Load(noteBytes, true);
                                noteRows.Add(NoteFromNoteTemplateDoc(noteTemplate));
                            }
                            SysAction.RunAction<IEnumerable<T>>(onComplete, noteRows.Cast<T>());
                        });
                    }

                    break;

                case XfrDataGroupEnum.ProjMgmtResource:
                    {
                        if (typeof(T) != typeof(ResourcesSLRow))
                        {
                            SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                            break;
                        }
                        // Resources are kept as one serialized document instead of a list of
                        // items. A failed read or missing bytes completes with null; otherwise
                        // every resource in the loaded document becomes one row, converted lazily
                        // on enumeration.
                        instanceData.GetAsync(InstanceDataType.SchedulableResources, (success, docBytes) =>
                        {
                            if (success && docBytes != null)
                            {
                                var schedResDoc = new SchedulableResourcesDoc();
                                schedResDoc.Load(docBytes, true);
                                var rows = schedResDoc.Select((SchedulableResourceDoc doc) =>
                                {
                                    return ResourcesRowFromSchedulableResourceDoc(doc, _xm8State);
                                }).Cast<T>();
                                SysAction.RunAction(onComplete, rows);
                            }
                            else
                            {
                                SysAction.RunAction<IEnumerable<T>>(onComplete, null);
                            }
                        });
                    }
                    break;

                case XfrDataGroupEnum.ProjMgmtSchedule:
                    {
                        if (typeof(T) != typeof(SchedulesSLRow))
                        {
                            SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                            break;
                        }
                        // Schedules and schedule templates share the instance-data selection query
                        // and differ only in the data type requested and the converter used;
                        // neither case filters null items.
                        instanceData.GetSelectionItemsAsync(InstanceDataType.Schedule, (ObservableCollection<InstanceDataSelectionItem> items) =>
                        {
                            var rows = items.Select((item) =>
                            {
                                return AddProjManRowFromItem(item);
                            });
                            SysAction.RunAction<IEnumerable<T>>(onComplete, rows.Cast<T>());
                        });
                    }
                    break;
                case XfrDataGroupEnum.ProjMgmtTemplate:
                    {
                        if (typeof(T) != typeof(TemplateSLRow))
                        {
                            SysAction.RunAction<IEnumerable<T>>(onComplete, (IEnumerable<T>)null);
                            break;
                        }
                        instanceData.GetSelectionItemsAsync(InstanceDataType.ScheduleTemplate, (ObservableCollection<InstanceDataSelectionItem> items) =>
                        {
                            var rows = items.Select((item) =>
                            {
                                return AddProjManRowTemplateFromItem(item);
                            });
                            SysAction.RunAction<IEnumerable<T>>(onComplete, rows.Cast<T>());
                        });
                    }
                    break;
            }
        }
		
        /// <summary>
        /// Paged counterpart of GetSmartlistRows. Each group needs param to be the matching
        /// PagedQueryParams subtype; a mismatch completes with null rows and the original param,
        /// while success completes with the rows and the parameters returned by the table query. An
        /// unhandled group completes with an empty collection, not null, so callers can tell the
        /// two apart.
        /// </summary>
        public void GetPagedSmartListRow(int instance, long xidNum, XfrDataType type, Core.Interface.ITables.PagedQueryParams param, ProjFilterDoc filterDoc, Action<ObservableCollection<IPagedSmartListRow>, Core.Interface.ITables.PagedQueryParams> onComplete)
        {
            if (_xm8State == null)
            {
                SysAction.RunAction<ObservableCollection<IPagedSmartListRow>, Core.Interface.ITables.PagedQueryParams>(onComplete, null, param);
                return;
            }
            var group = XfrData.GetDataGroup(type);
            var xm8Tables = _xm8State.Xm8Tables;
            switch (group)
            {
                case XfrDataGroupEnum.Project:
                    // The as-cast yields null both for a null param and for a param of another
                    // subtype, and both go down the mismatch path.
                    var estimateParams = param as EstimatePagedQueryParams;
                    if (estimateParams == null)
                    {
                        SysAction.RunAction<ObservableCollection<IPagedSmartListRow>, Core.Interface.ITables.PagedQueryParams>(onComplete, (ObservableCollection<IPagedSmartListRow>)null, param);
                        break;
                    }

                    // Rows are built eagerly into an ObservableCollection, skipping null items. A
                    // null item list still produces an empty, non-null collection, which is
                    // delivered with the returned parameters.
                    _xm8State.Xm8Tables.Estimate.GetFilterSelectionItemsAsync(estimateParams, (IEnumerable<EstimateSelectionItem> items, EstimatePagedQueryParams returnParams) => {
                        var rows = new ObservableCollection<IPagedSmartListRow>();
                        if (items != null)
                        {
                            var enumerableItems = items.Where((EstimateSelectionItem item) =>
                            {
                                return item != null;
                            });

                            foreach (var item in enumerableItems)
                            {
                                rows.Add(ProjectRowFromSelectionItem(item, _xm8State));
                            }
                        }
                        SysAction.RunAction<ObservableCollection<IPagedSmartListRow>, Core.Interface.ITables.PagedQueryParams>(onComplete, rows, returnParams);
                    });
                    break;
                case XfrDataGroupEnum.PL:
                    var plParams = param as PriceListPagedQueryParams;
                    if (plParams == null)
                    {
                        SysAction.RunAction<ObservableCollection<IPagedSmartListRow>, Core.Interface.ITables.PagedQueryParams>(onComplete, (ObservableCollection<IPagedSmartListRow>)null, param);
                        break;
                    }

                    // Price lists are requested with null code and name filters and no selection
                    // restriction, so only the paging parameters shape the result.
                    xm8Tables.PriceList.GetPagedSelectionItemsAsync((List<string>)null, (string)null, PLSelectionRestriction.None, plParams, (ObservableCollection<PriceListSelectionItem> items, PriceListPagedQueryParams returnParams) => {
                        var rows = new ObservableCollection<IPagedSmartListRow>();
                        if (items != null)
                        {
                            var enumerableItems = items.Where((PriceListSelectionItem item) =>
                            {
                                return item != null;
                            });

                            foreach (var item in enumerableItems)
                            {
                                rows.Add(PricelistRowFromSelectionItem(item, _xm8State));
                            }
                        }
                        SysAction.RunAction<ObservableCollection<IPagedSmartListRow>, Core.Interface.ITables.PagedQueryParams>(onComplete, rows, returnParams);
                    });
                    break;
                case XfrDataGroupEnum.Contact:
                    var homeParams = param as ContactPagedQueryParams;
                    if (homeParams == null)
                    {
                        SysAction.RunAction<ObservableCollection<IPagedSmartListRow>, Core.Interface.ITables.PagedQueryParams>(onComplete, (ObservableCollection<IPagedSmartListRow>)null, param);
                        break;
                    }

                    // Only home contacts are requested. The row Type label is the data type's enum
                    // name from ToString(), not the contact type.
                    xm8Tables.Contact.GetPagedSelectionItemsAsync(new ContactTypeEnum[] { ContactTypeEnum.Home }, homeParams, (ObservableCollection<ContactSelectionItem> items, ContactPagedQueryParams returnParams) => {
                        var rows = new ObservableCollection<IPagedSmartListRow>();
                        if (items != null)
                        {
                            var enumerableItems = items.Where((ContactSelectionItem item) =>
                            {
                                return item != null;
                            });

                            foreach (var item in enumerableItems)
                            {
                                rows.Add(ContactListRowFromSelectionItem(item, type.ToString()));
                            }
                        }
                        SysAction.RunAction<ObservableCollection<IPagedSmartListRow>, Core.Interface.ITables.PagedQueryParams>(onComplete, rows, returnParams);
                    });
                    break;
                case XfrDataGroupEnum.ClaimRep:
                    var claimAdjusterParams = param as ContactPagedQueryParams;
                    if (claimAdjusterParams == null)
                    {
                        SysAction.RunAction<ObservableCollection<IPagedSmartListRow>, Core.Interface.ITables.PagedQueryParams>(onComplete, (ObservableCollection<IPagedSmartListRow>)null, param);
                        break;
                    }

                    // The claim-rep group shares the contact table with the home-contact group but
                    // asks for both the Adjuster and Ra contact types in one paged query.
                    xm8Tables.Contact.GetPagedSelectionItemsAsync(new ContactTypeEnum[] { ContactTypeEnum.Adjuster, ContactTypeEnum.Ra }, claimAdjusterParams, (ObservableCollection<ContactSelectionItem> items, ContactPagedQueryParams returnParams) => {
                        var rows = new ObservableCollection<IPagedSmartListRow>();
                        if (items != null)
                        {
                            var enumerableItems = items.Where((ContactSelectionItem item) =>
                            {
                                return item != null;
                            });

                            foreach (var item in enumerableItems)
                            {
                                rows.Add(ContactListRowFromSelectionItem(item, type.ToString()));
                            }
                        }
                        SysAction.RunAction<ObservableCollection<IPagedSmartListRow>, Core.Interface.ITables.PagedQueryParams>(onComplete, rows, returnParams);
                    });
                    break;
                case XfrDataGroupEnum.Company:
                    // The four company-style groups differ only in this string, which
                    // GetCompanyData uses both to filter the company query and as each row's Type
                    // label.
                    GetCompanyData("Company", param, onComplete);
                    break;
                case XfrDataGroupEnum.Agency:
                    GetCompanyData("Agency", param, onComplete);
                    break;
                case XfrDataGroupEnum.Contractor:
                    GetCompanyData("Contractor", param, onComplete);
                    break;
                case XfrDataGroupEnum.Reference:
                    GetCompanyData("Reference", param, onComplete);
                    break;
                default:
                    // Completes with an empty collection and the unchanged param, so a caller
                    // asking for an unpaged group still receives a usable, empty result.
                    SysAction.RunAction(onComplete, new ObservableCollection<IPagedSmartListRow>(), param);
                    break;
            }
        }

        /// <summary>
        /// Retrieve prefs items
        /// </summary>
        /// <param name="instance">the instance ID to return the prefs in</param>
        /// <param name="xidNum">the application session ID</param>
        /// <param name="onComplete">a delegate to be called with the prefs</param>
        public void GetSystemXfrItems(int instance, long xidNum, Action<XfrItems> onComplete)
        {
            // Unlike the row queries, this needs no type mapping: it asks XfrData for the system
            // table items in the send direction, including both data types, and passes onComplete
            // through so the caller receives the result directly.
            if (_xm8State == null)
            {
                SysAction.RunAction<XfrItems>(onComplete, (XfrItems)null);
                return;
            }

            XfrData.GetSystemTableItemsAsync(XfrAction.Send, _xm8State, false, DataTypesToIncludeEnum.Both, onComplete);
        }

        /// <summary>
        /// Shared by the Company, Agency, Contractor and Reference groups. Callers must have
        /// checked _xm8State for null first, since it is dereferenced without a check. A param that
        /// is not CompanyPagedQueryParams completes with null rows and the original param.
        /// </summary>
        private void GetCompanyData(string companyType, PagedQueryParams param, Action<ObservableCollection<IPagedSmartListRow>, PagedQueryParams> onComplete)
        {
            var companyParams = param as CompanyPagedQueryParams;
            if (companyParams == null)
            {
                SysAction.RunAction<ObservableCollection<IPagedSmartListRow>, PagedQueryParams>(onComplete, (ObservableCollection<IPagedSmartListRow>)null, param);
                return;
            }
            // Null items are skipped and a null list yields an empty collection, matching the
            // other paged cases; companyType is passed into every row so the caller can tell the
            // groups apart.
            _xm8State.Xm8Tables.Company.GetPagedSelectionItemsAsync(companyType, companyParams, (ObservableCollection<CompanySelectionItem> items, CompanyPagedQueryParams returnParams) => {
                var rows = new ObservableCollection<IPagedSmartListRow>();
                if (items != null)
                {
                    var enumerableItems = items.Where((CompanySelectionItem item) =>
                    {
                        return item != null;
                    });

                    foreach (var item in enumerableItems)
                    {
                        rows.Add(CompanyListRowFromSelectionItem(item, companyType));
                    }
                }
                SysAction.RunAction<ObservableCollection<IPagedSmartListRow>, PagedQueryParams>(onComplete, rows, returnParams);
            });
        }

        /// <summary>
        /// Gets the smartlist rows data for the CompanyHeader examine table
        /// </summary>
        /// <param name="state">The Xm8State to use for accessing the local data</param>
        /// <param name="onComplete">The method to be called when all of the data is available</param>
        [NotNull]
        private static void GetCompanyHeaderData
            (
            [NotNull]IXm8State state,
            Action<IEnumerable<CompanyHeaderRow>> onComplete
            )
        {
            // The header query is started inside the profile lookup callback, so the dictionary is
            // complete before any row is built. A null item list completes with an empty
            // collection rather than null.
            GetProfileLookupTable(state, (Dictionary<string, string> profileLookup) =>
                {
                    state.Xm8Tables.CompanyHeader.GetSelectionItemsAsync((List<string>)null, true, (ObservableCollection<CompanyHeaderSelectionItem> items) =>
                    {
                        var rows = new ObservableCollection<CompanyHeaderRow>();
                        if (items == null)
                        {
                            SysAction.RunAction<IEnumerable<CompanyHeaderRow>>(onComplete, rows);
                            return;
                        }

                        foreach (var item in items)
                        {
                            if (item == null)
                            {
                                continue;
                            }

                            string profileName = null;
                            if (profileLookup != null)
                            {
                                // A null profile code is looked up as the empty string. When the
                                // code is missing from the dictionary, TryGetValue sets
                                // profileName to null, so the row gets a null display name but
                                // keeps the raw code as its last argument.
                                profileLookup.TryGetValue(item.Profile ?? string.Empty, out profileName);
                            }

                            rows.Add(new CompanyHeaderRow(item.Name, item.Code, profileName, item.Profile));
                        }

                        SysAction.RunAction<IEnumerable<CompanyHeaderRow>>(onComplete, rows);
                    });
                });
        }

        /// <summary>
        /// Prepares a display value from grandTotal using the currency specified by currencyID
        /// or returns a string indicating currencyID is invalid
        /// </summary>
        /// <param name="grandTotal"></param>
        /// <param name="currencyID"></param>
        /// <param name="currenciesDoc"></param>
        /// <returns></returns>
        private static string GetGrandTotalDisplay(double grandTotal, int currencyID, [NotNull]CurrenciesDoc currenciesDoc)
        {
            // The order of checks matters. A negative currencyID returns "-1" before the total is
            // examined, so it wins even for a zero total. A total equal to zero (as judged by
            // SysMath.CompareDoubles) shows as empty. Currency 0 uses the current culture's own
            // currency format unchanged.
            if (currencyID < 0)
            {
                return "-1";
            }
            if (SysMath.CompareDoubles(grandTotal, 0) == 0)
            {
                return string.Empty;
            }
            if (currencyID == 0)
            {
                return grandTotal.ToString("C");
            }

            // Get the currency symbol for the provided currencyID
            var numberFormatInfos = new System.Globalization.NumberFormatInfo[currenciesDoc.Count()];
            // The array is sized to the currency count, or enlarged to currencyID + 1 when the ID
            // lies past it. For example, with 3 currencies and currencyID 5 the array gets length
            // 6, so index 5 is valid.
            if (currencyID >= numberFormatInfos.Length)
            {
                numberFormatInfos = new System.Globalization.NumberFormatInfo[currencyID + 1];
            }
            // The array is allocated fresh on each call, so this slot is always empty here and a
            // new format is built every time.
            if (numberFormatInfos[currencyID] == null)
            {
                // A clone of the current culture's number format keeps the user's digit grouping,
                // decimals and currency pattern while letting only the symbol be replaced. If the
                // currency is not found, the clone keeps the culture's own symbol.
                numberFormatInfos[currencyID] = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
                CurrencyDoc currencyDoc;
                if (currencyID != 0 && currenciesDoc.Get(currencyID, out currencyDoc) && currencyDoc != null)
                {
                    numberFormatInfos[currencyID].CurrencySymbol = currencyDoc.Symbol ?? string.Empty;
                }
            }
            // For example, a total of 1234.5 is rendered with the current culture's currency
            // pattern, but with the symbol taken from the currency document for that ID.
            return grandTotal.ToString("C", numberFormatInfos[currencyID]);
        }

        /// <summary>
        /// Gets the smartlist rows data for the ModelOpeningStatement examine table
        /// </summary>
        /// <param name="state">The Xm8State to use for accessing the local data</param>
        /// <param name="onComplete">The method to be called when all of the data is available</param>
        [NotNull]
        private static void GetModelOpenStatementData
            (
            [NotNull]IXm8State state,
            Action<IEnumerable<ModelStatementRow>> onComplete)
        {
            // Follows the same two-stage pattern as GetCompanyHeaderData: the profile lookup
            // completes first, then the statement query runs inside its callback. A null item list
            // gives an empty collection, and null items are skipped.
            GetProfileLookupTable(state, (Dictionary<string, string> profileLookup) =>
            {
                state.Xm8Tables.ModelOpeningStatement.GetSelectionItemsAsync((List<string>)null, (ObservableCollection<ModelOpeningStatementSelectionItem> items) =>
                {
                    var rows = new ObservableCollection<ModelStatementRow>();
                    if (items == null)
                    {
                        SysAction.RunAction<IEnumerable<ModelStatementRow>>(onComplete, rows);
                        return;
                    }

                    foreach (var item in items)
                    {
                        if (item == null)
                        {
                            continue;
                        }

                        string profileName = null;
                        if (profileLookup != null)
                        {
                            profileLookup.TryGetValue(item.Profile ?? string.Empty, out profileName);
                        }

                        // The row carries the looked-up display name, which is null when the code
                        // is unknown, and the raw profile code, which may be null.
                        rows.Add(new ModelStatementRow(item.Name, profileName, item.Profile));
                    }

                    SysAction.RunAction<IEnumerable<ModelStatementRow>>(onComplete, rows);
                });
            });
        }



		[CanBeNull]
        private static string GetPhoneDisplay(
            [CanBeNull]string homePhone,
            [NotNull]IXm8State xm8State)
        {
            // North American formatting is used only when the state reports that availability;
            // otherwise the format is unknown and validation and formatting follow that setting.
            var phoneFormat = xm8State.IsAvailable(AvailableEnum.NA) ? PhoneFormats.NorthAmerica : PhoneFormats.unknown;
            // An empty number, or one that fails validation for the chosen format, shows as an
            // empty string rather than as the raw input.
            if (string.IsNullOrEmpty(homePhone) || !Core.Data.PhoneFormatting.ValidatePhone(phoneFormat, homePhone))
            {
                return string.Empty;
            }

            // The number is first reduced to its unformatted form and then reformatted, so
            // differently punctuated inputs for the same number produce the same display.
            var unformatted = Core.Data.PhoneFormatting.GetPhoneUnformatted(phoneFormat, homePhone);
            return Core.Data.PhoneFormatting.GetPhoneFormatted(unformatted, phoneFormat);
        }

        /// <summary>
        /// Returns the read-only label for a price-list row, or an empty string when the list is
        /// neither Fendanex-priced nor protected against modification.
        /// </summary>
        private static string GetPLType(
           [NotNull]PriceListSelectionItem item)
        {
            if (item.FendanexPricing)
            {
                string prodCode = item.ProfileCode.Trim();
                // A Fendanex-priced list with a profile code is labelled as a custom read-only
                // list. One with a blank code is labelled with the product company name, or with
                // an empty name if none is available.
                if (prodCode.Length > 0)
                {
                    return RS.READ_ONLY_PL(RS.PL_UI_CUSTOM);
                }
                return RS.READ_ONLY_PL(ApplicationData.GetProductCompanyName() ?? string.Empty);
            }
            // Fendanex pricing takes precedence; the modify-protection flag is checked only for
            // other lists.
            if (PriceListSelectionItem.IsProtectModify(item.Flags))
            {
                return RS.PL_UI_READ_ONLY;
            }
            return string.Empty;
        }

        /// <summary>
        /// A null, empty or whitespace profile code, or missing core tables, gives an empty string
        /// instead of a lookup; otherwise the name found for the code is passed through language
        /// translation.
        /// </summary>
        [CanBeNull]
        private static string GetProfileName([CanBeNull]string profileCode, [CanBeNull]ICoreTables coreTables)
        {
            if (string.IsNullOrWhiteSpace(profileCode) || coreTables == null)
            {
                return string.Empty;
            }

            return Language.GetTranslatedProfileName(coreTables.ProfileMethods.GetProfileName(profileCode));
        }

        /// <summary>
        /// The bracketed status text comes from ProjInfoDoc.ProjectStatusString. Any non-empty
        /// assignment name marks a project assignment, and two exact assignment names set further
        /// flags. For example, asgnName "QR" sets both isProjectAssignment and isQuickExportImport,
        /// and the result has the form "[status text]".
        /// </summary>
        private static string GetProjectStatus(ProjectStatus projectStatus, string asgnName, bool isCollaborate, bool isProgressLock)
        {
            bool isProjectAssignment = !string.IsNullOrEmpty(asgnName);
            bool isUnidentifiedFloodObject = asgnName == "XFLDESTX";
            bool isQuickExportImport = asgnName == "QR";
            return string.Format("[{0}]", ProjInfoDoc.ProjectStatusString(projectStatus, isProjectAssignment, isUnidentifiedFloodObject, isQuickExportImport, isCollaborate, isProgressLock));
        }

        /// <summary>
        /// Gets a dictionary used for looking up profile names
        /// </summary>
        /// <param name="state">The current Xm8State object</param>
        /// <param name="onComplete">A delegate to be invoked when the lookup table is complete</param>
        [NotNull]
        private static void GetProfileLookupTable
            ([NotNull]IXm8State state, Action<Dictionary<string, string>> onComplete)
        {
            // The dictionary is created before the query and always handed to onComplete, so
            // callers receive an empty dictionary rather than null when no records come back.
            var profileLookup = new Dictionary<string, string>();

            state.CoreTables.GetValidProfileRecsAsync((ObservableCollection<JoinedProfileRecord> recs) =>
                {
                    if (recs != null)
                    {
                        foreach (var joinedRec in recs)
                        {
                            var profileRec = joinedRec.Profile;
                            // Records missing a profile, code or name are skipped. The codes must
                            // be unique, since Dictionary.Add throws on a repeated key, and
                            // matching uses the default case-sensitive string comparer.
                            if (profileRec != null && profileRec.Code != null && profileRec.Name != null)
                            {
                                profileLookup.Add(profileRec.Code, profileRec.Name);
                            }
                        }
                    }
                    SysAction.RunAction<Dictionary<string, string>>(onComplete, profileLookup);
                });
        }

        /// <summary>
        /// Maps the project type to a display label; any type not listed here shows as an empty
        /// string.
        /// </summary>
        private static string GetTypeDisplay(ProjectType type, ValuationType valuationType)
        {
            switch (type)
            {
                case ProjectType.ProjEstimate:
                    return RS.ESTIMATE;
                case ProjectType.FemaFlood:
                    return RS.GLOBAL_FEMA_FLOOD;
                case ProjectType.ProjXmate:
                    // For this type the label combines the valuation type's display text and the
                    // short valuation word, joined by a single space.
                    return string.Join(" ", new ProjInfoDoc().ValuationTypeList.GetDisplayText(valuationType), Ixrerio.Data.Res.RS.VALUATION_SHORT);
                case ProjectType.WorkOrder:
                    return RS.GLOBAL_WORKORDER;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Converts an EstimateSelectionItem (containing row data) to ProjectRow
        /// </summary>
        /// <param name="item"></param>
        public static ProjectPagedSLRow ProjectRowFromSelectionItem(
            [NotNull]EstimateSelectionItem item,
            [NotNull]IXm8State state)
        {
            // Most fields are copied straight from the item, while the status, type, grand total,
            // profile and phone fields get display strings from the helpers above. ClaimNum is
            // taken from Extra and HomePhone is formatted from Extra2. A null currency collection
            // is replaced with an empty CurrenciesDoc, so GetGrandTotalDisplay always receives a
            // non-null document.
            var row = new ProjectPagedSLRow
            {
                Name = item.Name,
                Desc = item.Description,
                Label = (int)item.LabelColor,
                Status = (int)item.ProjectStatus,
                StatusDisplay = GetProjectStatus(item.ProjectStatus, item.AssignmentName, item.Collaborate, item.ProgressLock),
                ProjectType = (int)item.ProjectType,
                ProjectTypeDisplay = GetTypeDisplay(item.ProjectType, item.ValuationType),
                LCMType = (int)item.LCMType,
                JobType = item.JobType,
                LineItemTotal = item.TotalLineItems,
                GrandTotal = item.GrandTotal,
                GrandTotalDisplay = GetGrandTotalDisplay(item.GrandTotal, item.CurrencyID, state.CurrencyInfo.Currencies ?? new CurrenciesDoc()),
                ID = item.User,
                Estimator = item.Estimator,
                BranchFileNum = item.BranchFile,
                Company = item.ProfileCompany,
                ClaimNum = item.Extra,
                ProfileCode = item.Profile,
                ProfileDisplay = GetProfileName(item.Profile, state.CoreTables),
                CreationDate = item.Created,
                LastModified = item.Modified,
                HomePhone = GetPhoneDisplay(item.Extra2, state),
                Flags = item.Flags,
                AsgnName = item.AssignmentName,
                ProgressLock = item.ProgressLock
            };
            return row;
        }

        /// <summary>
        /// Creates a PriceListPagedSlRow row to display a specific PriceListSelectionItem in smartlist
        /// </summary>
        /// <param name="item"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static PriceListPagedSlRow PricelistRowFromSelectionItem([NotNull]PriceListSelectionItem item, [NotNull]IXm8State state)
        {
            // The three protection flags become yes/no display text. Duplicate and delete are
            // negated first, so a list protected against deletion shows "no" under CanDelete. Only
            // the password text falls back to an empty string when the display is null.
            var row = new PriceListPagedSlRow
            {
                Name = item.Name,
                Profile = GetProfileName(item.ProfileCode, state.CoreTables),
                Desc = item.Description,
                DateCreated = item.Created,
                DateModified = item.Modified,
                IsPwdProtected = SysString.GetYesNoDisplay(PriceListSelectionItem.IsPasswordProtected(item.Flags)) ?? string.Empty,
                CanDuplicate = SysString.GetYesNoDisplay(!PriceListSelectionItem.IsProtectDuplicate(item.Flags)),
                CanDelete = SysString.GetYesNoDisplay(!PriceListSelectionItem.IsProtectDelete(item.Flags)),
                Type = GetPLType(item)
            };
            return row;
        }
        
        /// <summary>
        /// Creates a ResourcesSLRow to display a specific SchedulableResource in a smartlist
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static ResourcesSLRow ResourcesRowFromSchedulableResourceDoc([NotNull]SchedulableResourceDoc doc, [NotNull]IXm8State state)
        {
            // A resource with no capabilities is treated like a null first entry and shows an
            // empty display. More than one capability shows the shared "multiple" text instead
            // of any single task.
            var cap = doc.Capabilities.Count > 0 ? doc.Capabilities[0] : null;
            // The capability text is resolved before the row is built, so the row constructor only
            // receives display strings and the tag's type.
            string capabilityDisplay = string.Empty;
            if (doc.Capabilities.Count > 1)
            {
                capabilityDisplay = RS.MULT;
            }
            else if (cap != null)
            {
                capabilityDisplay = state.Translator.SimpleItemDescToDisplay(cap.Task);
            }
            string tag = doc.TagInfo.Tag.Name;
            // The tag name is translated for display. A null tag value shows as an empty string;
            // otherwise the value's ToString() is used. The tag's type and the resource's email
            // are copied as they are.
            var row = new ResourcesSLRow(state.Translator.TagTypeDescToDisplay(tag), (doc.TagInfo.Tag.GetValue() == null ? string.Empty : doc.TagInfo.Tag.GetValue().ToString()), doc.TagInfo.Tag.Type, capabilityDisplay, doc.Email);
            return row;
        }

        /// <summary>
        /// Creates a ContactSLRow to display a specific CustomerSelectionItem in a smartlist
        /// </summary>
        /// <param name="contactSelectionItem"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ContactPagedSlRow ContactListRowFromSelectionItem([NotNull]ContactSelectionItem contactSelectionItem, string type)
        {
            // Plain field copy. Type is the label supplied by the caller, which is the transfer
            // data type's name for both contact groups.
            ContactPagedSlRow contactSLRow = new ContactPagedSlRow
            {
                Code = contactSelectionItem.Code,
                Company = contactSelectionItem.Company,
                Name = contactSelectionItem.Name,
                PhoneNum = contactSelectionItem.Phone,
                Position = contactSelectionItem.Position,
                XnetAddress = contactSelectionItem.XactNetAddress,
                Type = type
            };

            return contactSLRow;
        }

        /// <summary>
        /// Creates a CompanySLRow to display a specific CustomerSelectionItem in a smartlist
        /// </summary>
        /// <param name="companySelectionItem"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static CompanyPagedSlRow CompanyListRowFromSelectionItem([NotNull]CompanySelectionItem companySelectionItem, string type)
        {
            // Plain field copy. Type is the company type string that was also used to filter the
            // query, so rows from the four company groups carry their own group name.
            CompanyPagedSlRow companySLRow = new CompanyPagedSlRow
            {
                Code = companySelectionItem.Code,
                Name = companySelectionItem.Name,
                PhoneNum = companySelectionItem.Phone,
                XnetAddress = companySelectionItem.XactNetAddress,
                City = companySelectionItem.City,
                Country = companySelectionItem.Country,
                State = companySelectionItem.State,
                Street = companySelectionItem.Street,
                ZipPostal = companySelectionItem.PostalCode,
                Type = type
            };

            return companySLRow;
        }

        /// <summary>
        /// Creates a MacroSLRow to display a specific MacroSelectionItem in a smartlist
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static MacroSLRow MacroItemToRow(
            [NotNull]MacroSelectionItem item,
            [NotNull]IXm8State state)
        {
            // The raw name is kept as the row's code and is also the key for both translator
            // calls; the description lookup gets an empty string when the name is null.
            MacroSLRow row = new MacroSLRow(
                item.Name,
                state.Translator.MacroCodeToDisplay(item.Name),
                state.Translator.MacroDescToDisplay(item.Name ?? string.Empty, item.Desc)
                );
            return row;
        }

        /// <summary>
        /// Creates a SketchTemplateSLRow to display a specific SketchTemplateSelectionItem in a smartlist
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static SketchTemplateSLRow SketchTemplateItemToRow(
            [NotNull]SketchTemplateSelectionItem item)
        {
            // Only the name and the system flag are shown for a sketch template.
            var row = new SketchTemplateSLRow(
                item.Name,
                item.IsSystem);
            return row;
        }

        /// <summary>
        /// Creates a ReportTemplateSLRow to display a specific ReportTemplateSelectionItem in a smartlist
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static ReportTemplateSLRow ReportTemplateItemToRow(
            [NotNull]ReportTemplateSelectionItem item)
        {
            // The template's type enum is converted to its stored database value through the
            // TemplateTypeList converter before it goes into the row, together with the name,
            // description and permanent flag.
            var listConv = new TemplateType().TemplateTypeList;
            var row = new ReportTemplateSLRow(
                item.Name,
                listConv.GetDbValue(item.Type),
                item.Desc,
                item.Permanent);
            return row;
        }

        /// <summary>
        /// Creates a PLFilterSLRow to display a specific PriceListFilterSelectionItem in a smartlist
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static PLFilterSLRow PriceListFilterItemToRow(
            [NotNull]PriceListFilterSelectionItem item,
            [NotNull]IXm8State state)
        {
            // The state parameter is not needed here; the row holds just the filter's name and
            // system flag.
            return new PLFilterSLRow(
                item.Name,
                item.IsSystem);
        }

        /// <summary>
        /// Creates a ActivityImportSLRow to display a specific ProcessActivitySelectionItem in a smartlist
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static ActivityImportSLRow ActivityProcessItemToRow(
            [NotNull]ProcessActivitySelectionItem item,
            [NotNull]IXm8State state)
        {
            // The "N/A" activity is cleared on the input item itself, before the Process check, so
            // that change stays on the item even when this method then returns null.
            if (item.Activity == "N/A")
            {
                item.Activity = string.Empty;
            }

            var process = item.Process;
            if (process == null)
            {
                return null;
            }

            // The raw process, activity and description are kept in the row together with their
            // translated display forms.
            var activity = item.Activity;
            var description = item.Description;
            var translator = state.Translator;
            var row = new ActivityImportSLRow(
                process,
                activity,
                description,
                translator.ProcessCodeToDisplay(item.Process),
                translator.ProcessActivityToDisplay(process, activity),
                translator.ProcessActivityDescToDisplay(description));

            return row;
        }

        /// <summary>
        /// Creates a XfrNoteTemplateSLRow to display a specific NoteTemplateDoc in a smartlist
        /// </summary>
        /// <param name="noteTemplate"></param>
        /// <returns></returns>
        public static XfrNoteTemplateSLRow NoteFromNoteTemplateDoc([NotNull]NoteTemplateDoc noteTemplate)
        {
            // The code, rich text and plain text are each replaced by an empty string when null.
            // Every newline in the plain text becomes two spaces, so a multi-line note fits on one
            // smart-list line.
            XfrNoteTemplateSLRow row = new XfrNoteTemplateSLRow(noteTemplate.Code ?? string.Empty,
                noteTemplate.NoteRtf ?? string.Empty, (noteTemplate.Text ?? string.Empty).Replace("\n", "  "));
            return row;
        }

        /// <summary>
        /// Creates a TemplateSLRow to display a specific InstanceDataSelectionItem in a smartlist
        /// </summary>
        /// <param name="projManTemplateItem"></param>
        /// <returns></returns>
        public static TemplateSLRow AddProjManRowTemplateFromItem(
            [NotNull]InstanceDataSelectionItem projManTemplateItem)
        {
            // Template rows show only the code and description, each replaced by an empty string
            // when null.
            var row = new TemplateSLRow(projManTemplateItem.Code ?? string.Empty,
                projManTemplateItem.Desc ?? string.Empty);

            return row;
        }

        /// <summary>
        /// Creates a SchedulesSLRow to display a specific InstanceDataSelectionItem in a smartlist
        /// </summary>
        /// <param name="projManscheduleItem"></param>
        /// <returns></returns>
        public static SchedulesSLRow AddProjManRowFromItem(
            [NotNull]InstanceDataSelectionItem projManscheduleItem)
        {
            // The description packs the fields as start|completion|capability. If it contains no
            // "|", all three stay empty and only the code is shown. Each date part is read with
            // XWDateTime.FromDb and shown as a short date without its time.
            string capability = "";
            string startDate = "";
            string completionDate = "";

            if (projManscheduleItem.Desc.Contains("|"))
            {
                var items = projManscheduleItem.Desc.Split('|');
                if (items.Length > 0)
                {
                    var startDateVal = XWDateTime.FromDb(items[0]).Date;
                    startDate = startDateVal.ToShortDateString();
                }
                if (items.Length > 1)
                {
                    completionDate = XWDateTime.FromDb(items[1]).Date.ToShortDateString();
                }
                if (items.Length > 2)
                {
                    var capVar = items[2];
                    // A capability containing "*" shows as empty, and one containing "MULT" shows
                    // the shared multiple text. For example, a description of the form
                    // start|completion|MULT gives capability RS.MULT, while any other capability
                    // text is shown as written.
                    if (capVar.Contains("*"))
                    {
                        capVar = string.Empty;
                    }
                    else if (capVar.Contains("MULT"))
                    {
                        capVar = RS.MULT;
                    }
                    capability = capVar;
                }
            }
            var row = new SchedulesSLRow(projManscheduleItem.Code ?? string.Empty, capability, startDate, completionDate);
            return row;
        }
    }
}
