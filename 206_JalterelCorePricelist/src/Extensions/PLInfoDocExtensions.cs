/*
 * Copies price list header information onto another header. This covers the custom graphics
 * section, through its own CopyTo, and the scalar fields: names, dates, version numbers, user,
 * currency and culture settings, password, flags and the modify, delete and duplicate protection
 * switches.
 */
using System;
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class PLInfoDocExtensions
	{

		public static void CopyTo(this IPLInfoDoc source, IPLInfoDoc dest)
		{
			// Graphics are copied through their own CopyTo into the destination's existing
			// graphics object rather than by assigning the reference.
			source.CustomGraphics.CopyTo(dest.CustomGraphics);
			dest.Name = source.Name;
			dest.Desc = source.Desc;
			dest.AssignmentStamp = source.AssignmentStamp;
			dest.ProfileCode = source.ProfileCode;
			dest.Created = source.Created;
			dest.Modified = source.Modified;
			dest.SalesTaxesModified = source.SalesTaxesModified;
			dest.Note = source.Note;
			dest.Version = source.Version;
			dest.SketchTagsVersion = source.SketchTagsVersion;
			dest.User = source.User;
			dest.Currency = source.Currency;
			dest.OrigCurrency = source.OrigCurrency;
			dest.Culture = source.Culture;
			dest.FendanexPricing = source.FendanexPricing;
			dest.InspectionTagsVersion = source.InspectionTagsVersion;
			dest.Password = source.Password;
			dest.Flags = source.Flags;
			dest.ProtectModify = source.ProtectModify;
			dest.ProtectDelete = source.ProtectDelete;
			dest.ProtectDuplicate = source.ProtectDuplicate;
		}

	}
}
