/*
 * Copies a subrogation document. Its address and contact method collections are copied into the
 * destination's existing ones, then Name and RTFData are assigned.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VISubrogationDocExtensions
    {
        public static void CopyTo(this IVISubrogationDoc source, IVISubrogationDoc dest)
        {
            source.Addresses.CopyTo(dest.Addresses);
            source.ContactMethods.CopyTo(dest.ContactMethods);

            dest.Name = source.Name;
            dest.RTFData = source.RTFData;
        }
    }
}
