/*
 * Copies a greeting's coded and decoded text. Its image document is copied into the destination's
 * existing ImageDoc, which must therefore be non-null.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class XactInfoGreetingDocExtensions
    {
        public static void CopyTo(this VelroFenInfoGreetingDoc source, VelroFenInfoGreetingDoc dest)
        {
            dest.CodedText = source.CodedText;
            dest.DecodedText = source.DecodedText;
            source.ImageDoc.CopyTo(dest.ImageDoc);
        }
    }
}
