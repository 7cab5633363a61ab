/*
 * Converts a fixed set of data-row types into XfrItem values, and XfrItem values into
 * XfrDownloadItem objects or arrays of XfrDownloadData grouped by data type. Both ConvertFrom
 * entry points hand the value to ConvertFromFendanexType, which tries each row type in turn and
 * builds an XfrItem from the first match. Otherwise they defer to the TypeConverter base.
 * ConvertTo builds single download items through a constructor found by reflection. For arrays it
 * sorts the items by DataType and calls ConvertTo on each one while splitting them into one
 * XfrDownloadData per type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.ComponentModel.Design;
using System.Collections;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data;

namespace Ixrerio.Busi.DataTransfer
{
    public class XfrItemConverter : TypeConverter
    {

        /// <summary>
        /// Matched by exact type in CanConvertFrom, so a subclass of a listed row is not reported
        /// as convertible. ConvertFromFendanexType uses "as" casts, though, so it will still convert
        /// such a subclass.
        /// </summary>
        private List<Type> _supportedSourceTypes = new List<Type> {
            typeof(CompanyHeaderRow),
            typeof(PriceListRow),
            typeof(SketchTemplateSLRow),
            typeof(PLFilterSLRow),
            typeof(ActivityImportSLRow),
            typeof(MacroSLRow),
            typeof(ResourcesSLRow),
            typeof(SchedulesSLRow),
            typeof(TypeListRow),
            typeof(ContactPagedSlRow),
            typeof(CompanyPagedSlRow),
            typeof(ModelStatementRow),
            typeof(XfrNoteTemplateSLRow),
            typeof(ReportTemplateSLRow),
            typeof(TemplateSLRow),
            typeof(CacheSLRow),
            typeof(PriceListPagedSlRow),
            typeof(ProjectPagedSLRow)
        };


        /// <summary>
        /// List.Contains compares Type objects by equality, so only the exact row types listed in
        /// _supportedSourceTypes return true here. Every other type goes to the base class, which
        /// accepts InstanceDescriptor.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (_supportedSourceTypes.Contains(sourceType))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// This overload hides the base method of the same signature, so it is reached only through
        /// an XfrItemConverter reference. It gives the same answer as the context overload because
        /// it checks the same list before falling back.
        /// </summary>
        public bool CanConvertFrom(Type sourceType)
        {
            if (_supportedSourceTypes.Contains(sourceType))
            {
                return true;
            }

            return base.CanConvertFrom(sourceType);
        }

        /// <summary>
        /// When ConvertFromFendanexType matches nothing, the base ConvertFrom handles an
        /// InstanceDescriptor and throws NotSupportedException for anything else.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            object xfrItem;

            if (ConvertFromFendanexType(value, out xfrItem))
            {
                return xfrItem;
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// This overload hides the base one and applies the same matching as the context overload
        /// above.
        /// </summary>
        public object ConvertFrom(object value)
        {
            object xfrItem;

            if (ConvertFromFendanexType(value, out xfrItem))
            {
                return xfrItem;
            }

            return base.ConvertFrom(value);
        }



        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(XfrDownloadItem))
                return true;

            if (destinationType == typeof(XfrDownloadData[]))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Each branch tests the runtime type of value. A List of XfrItem, for example, does not
        /// match the array branch and falls through to the base conversion.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(XfrDownloadItem) && value is XfrItem)
            {
                XfrItem xfrItem = value as XfrItem;

                // The lookup needs a constructor of exactly (string, string, string, bool). Its
                // arguments are filled positionally with ProfileCode, Code, Desc and ReadOnly, so
                // that order must match the constructor's parameters.
                ConstructorInfo ctorinfo = typeof(XfrDownloadItem)
                        .GetConstructor(new Type[] { typeof(string), typeof(string), typeof(string), typeof(bool) });

                // Without a matching constructor the call falls through to the base ConvertTo
                // instead of building the item.
                if (ctorinfo != null)
                {
                    return new InstanceDescriptor(
                        ctorinfo,
                        new object[] { xfrItem.ProfileCode, xfrItem.Code, xfrItem.Desc, xfrItem.ReadOnly })
                        .Invoke();
                }
            }

            if (destinationType == typeof(XfrDownloadData[]) && value is XfrItem[])
            {
                return ConvertToDownloadData(value as XfrItem[]);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Returns null rather than an empty array when source has no elements. The input is copied
        /// into a new list first, so sorting never reorders the caller's array.
        /// </summary>
        private XfrDownloadData[] ConvertToDownloadData(IEnumerable<XfrItem> source)
        {
            List<XfrItem> xfrItems = new List<XfrItem>(source);

            if (xfrItems.Count < 1)
                return null;

            // Cluster them into datatypes, sort by order from enum

            xfrItems.Sort(delegate(XfrItem i, XfrItem j) { return i.DataType.CompareTo(j.DataType); });


            // List.Sort is not stable, so items that share a DataType may come out in a different
            // order than they went in.
            List<XfrDownloadData> dlData = new List<XfrDownloadData>();
            XfrDataType currentType = xfrItems[0].DataType;
            List<XfrDownloadItem> items = new List<XfrDownloadItem>();


            // Walks the sorted list and closes the current group whenever DataType changes. For
            // example, types A, B, A with A ordered before B sort to A, A, B. They produce one
            // XfrDownloadData for A with two items and one for B with one item.
            foreach (XfrItem rec in xfrItems)
            {
                if (rec != null)
                {
                    if (rec.DataType != currentType)
                    {
                        dlData.Add(new XfrDownloadData()
                         {
                             DataType = currentType,
                             Items = items.ToArray()
                         });
                        // ToArray has already copied the group, so clearing the shared list does
                        // not empty the XfrDownloadData just added.
                        items.Clear();

                    }

                    // The two-argument TypeConverter.ConvertTo passes a null context and the
                    // current culture back into the override above, so each item is built the same
                    // way as a single conversion.
                    XfrDownloadItem x = this.ConvertTo(rec, typeof(XfrDownloadItem)) as XfrDownloadItem;
                    if (items != null)
                        items.Add(x);
                    currentType = rec.DataType;
                }

            }
            // The loop only flushes a group when the type changes, so the last group is added
            // here.
            dlData.Add(new XfrDownloadData()
            {
                DataType = currentType,
                Items = items.ToArray()
            });
            return dlData.ToArray();
        }


        /// <summary>
        /// Checks run in a fixed order and the first successful cast wins. Because these are "as"
        /// casts, a subclass of a listed row type is matched here even though CanConvertFrom
        /// rejects it. Returns false with xfrItem null when no type matches.
        /// </summary>
        private static bool ConvertFromFendanexType(object value, out object xfrItem)
        {
            xfrItem = null;

            CompanyHeaderRow company = value as CompanyHeaderRow;
            if (company != null)
            {
                xfrItem = new XfrItem(XfrDataType.Company, company.ProfileCode, company.Code, company.Name);
                return true;
            }

            TypeListRow typeListRow = value as TypeListRow;
            if (typeListRow != null)
            {
                XfrDataType xfrDataType;
                // The parse ignores case, so "company" gives XfrDataType.Company. A null or
                // unrecognised string gives XfrDataType.None. Enum.TryParse also accepts numeric
                // strings, so "3" yields the value 3.
                if (!Enum.TryParse<XfrDataType>(typeListRow.Type, true, out xfrDataType))
                    xfrDataType = XfrDataType.None;
                // A null UniqueCol becomes an empty code instead of causing an exception.
                string code = typeListRow.UniqueCol != null ? typeListRow.UniqueCol.ToString() : "";

                // The raw Type string is passed as the description, even when it failed to parse.
                xfrItem = new XfrItem(xfrDataType, "", code, typeListRow.Type);
                return true;
            }

            ContactPagedSlRow contactsPaged = value as ContactPagedSlRow;
            if (contactsPaged != null)
            {
                XfrDataType xfrDataType;
                if (!Enum.TryParse<XfrDataType>(contactsPaged.Type, true, out xfrDataType))
                    xfrDataType = XfrDataType.None;

                // Contact rows carry no profile and no description, only the code.
                xfrItem = new XfrItem(xfrDataType, "", contactsPaged.Code, null);

                return true;
            }

            CompanyPagedSlRow companysPaged = value as CompanyPagedSlRow;
            if (companysPaged != null)
            {
                XfrDataType xfrDataType;
                if (!Enum.TryParse<XfrDataType>(companysPaged.Type, true, out xfrDataType))
                    xfrDataType = XfrDataType.None;

                xfrItem = new XfrItem(xfrDataType, "", companysPaged.Code, null);

                return true;
            }

            PriceListRow priceList = value as PriceListRow;
            if (priceList != null)
            {
                // Price lists use Name as the code and have no description.
                xfrItem = new XfrItem(XfrDataType.PL, priceList.Profile, priceList.Name, null);
                return true;
            }

            // Uses an "is" test followed by an "as" cast, which behaves the same as the
            // null-checked casts used elsewhere.
            if (value is Ixrerio.Data.SmartListRows.PriceListPagedSlRow)
            {
                PriceListPagedSlRow pplLookupSLRow = value as PriceListPagedSlRow;
                xfrItem = new XfrItem(XfrDataType.PL, pplLookupSLRow.Profile, pplLookupSLRow.Name, null);
                return true;
            }

            SketchTemplateSLRow sketch = value as SketchTemplateSLRow;
            if (sketch != null)
            {
                // The sketch name serves as both code and description.
                xfrItem = new XfrItem(XfrDataType.SketchTemplate, "", sketch.Name, sketch.Name);
                return true;
            }

            PLFilterSLRow filter = value as PLFilterSLRow;
            if (filter != null)
            {
                xfrItem = new XfrItem(XfrDataType.PLFilter, "", filter.Name, filter.Name);
                return true;
            }

            ActivityImportSLRow act = value as ActivityImportSLRow;
            if (act != null)
            {
                // The code is the combined process and activity value built by
                // XfrData.CombineProcessActivityCode.
                xfrItem = new XfrItem(XfrDataType.ProcessActivity, "", XfrData.CombineProcessActivityCode(act.Process, act.Activity), act.ActivityDescription);
                return true;
            }

            MacroSLRow macro = value as MacroSLRow;
            if (macro != null)
            {
                xfrItem = new XfrItem(XfrDataType.Macro, "", macro.Name, macro.Desc);
                return true;
            }

            ResourcesSLRow resource = value as ResourcesSLRow;
            if (resource != null)
            {
                // With no DragDisplay, the description is the numeric resource type and the tag
                // joined by a pipe. A Type of 2 and a Tag of "X" give "2|X".
                if (string.IsNullOrEmpty(resource.DragDisplay))
                {
                    xfrItem = new XfrItem(XfrDataType.Resource, "", resource.Value, string.Format("{0}|{1}", (int)resource.Type, resource.Tag));
                }
                else
                {

                    xfrItem = new XfrItem(XfrDataType.Resource, "", resource.Value, resource.DragDisplay);
                }
                return true;
            }

            SchedulesSLRow schedule = value as SchedulesSLRow;
            if (schedule != null)
            {
                // The schedule's project is used as the description.
                xfrItem = new XfrItem(XfrDataType.ProjMgmtSchedule, "", schedule.Code, schedule.Project);
                return true;
            }

            ModelStatementRow model = value as ModelStatementRow;
            if (model != null)
            {
                xfrItem = new XfrItem(XfrDataType.ModelOpenStatement, model.ProfileCode, model.Name, model.Name);
                return true;
            }

            XfrNoteTemplateSLRow note = value as XfrNoteTemplateSLRow;
            if (note != null)
            {
                xfrItem = new XfrItem(XfrDataType.NoteTemplate, "", note.Code, note.Text);
                return true;
            }

            ReportTemplateSLRow reportTemplate = value as ReportTemplateSLRow;
            if (reportTemplate != null)
            {
                xfrItem = new XfrItem(XfrDataType.ReportTemplate, "", reportTemplate.Name, reportTemplate.Description);
                return true;
            }

            TemplateSLRow template = value as TemplateSLRow;
            if (template != null)
            {
                // TemplateSLRow maps to ReportName, while ReportTemplateSLRow above maps to
                // ReportTemplate.
                xfrItem = new XfrItem(XfrDataType.ReportName, "", template.Code, template.Description);
                return true;
            }

            CacheSLRow cache = value as CacheSLRow;
            if (cache != null)
            {
                // Cache rows keep their Profile, unlike most smart-list rows, which pass an empty
                // profile.
                xfrItem = new XfrItem(XfrDataType.Cache, cache.Profile, cache.Name, cache.Desc);
                return true;
            }
            
            ProjectPagedSLRow projectsPaged = value as ProjectPagedSLRow;
            if (projectsPaged != null)
            {
                xfrItem = new XfrItem(XfrDataType.Project, projectsPaged.ProfileCode, projectsPaged.Name, projectsPaged.Desc);
                return true;
            }


            // Returning false lets both ConvertFrom overloads defer to the base conversion.
            return false;
        }
    }

}
