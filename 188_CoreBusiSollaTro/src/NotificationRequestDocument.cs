/*
 * Builds a request notification as an ordered list of child nodes: company header, claim rep text
 * lines, carrier HTML, collaboration link, then claim rep details. Each section is added only when
 * its input has content, so any mix of empty inputs just leaves sections out. Apart from the
 * header and the link, each section is preceded by a line break. Text sections use the standard
 * font family and the size from GetFontSize.
 */
using System;
using Core.Data.SollaTro;
using Core.Sys;

namespace Core.Busi.SollaTro
{
    public class NotificationRequestDocument : NotificationDocument
    {
        public NotificationRequestDocument(
            CompanyHeaderDoc companyHeaderDoc,
            ClaimRepDoc claimRepDoc,
            string claimRepText,
            string carrierHtml,
            string collaborationUrl,
            string collaborationLinkText,
            bool embeddedImages)
            : base()
        {
            // Image numbering starts at zero and is passed by ref to the header, which can advance
            // it as it adds images.
            var imageId = 0;

            // Logo
            if (!NotificationCompanyHeader.IsCompanyHeaderEmpty(companyHeaderDoc))
            {
                this.InternalChildren.Add(new NotificationParagraph(new NotificationCompanyHeader(companyHeaderDoc, ref imageId, embeddedImages)));
            }

            // Claim Rep Text
            if (!string.IsNullOrEmpty(claimRepText))
            {
                this.InternalChildren.Add(new NotificationLineBreak());
                // Both separators are listed so that Unix and Windows line endings split the same
                // way; StringSplitOptions.None keeps empty entries so blank lines still count.
                var lines = claimRepText.Split(new[] { "\n", "\r\n" }, StringSplitOptions.None);
                for (int i = 0; i < lines.Length; i++)
                {
                    if (!string.IsNullOrEmpty(lines[i]))
                    {
                        this.InternalChildren.Add(new NotificationParagraph(new NotificationText(lines[i])) { FontSize = GetFontSize(), FontFamily = FONT_FAMILY_STANDARD });
                    }

                    // A break goes between lines but not after the last one, and a blank line adds
                    // no paragraph, only its break; for example "a\n\nb" gives paragraph a, break,
                    // break, paragraph b.
                    if (i < lines.Length - 1)
                    {
                        this.InternalChildren.Add(new NotificationLineBreak());
                    }
                }
            }

            // Carrier section
            if (!string.IsNullOrEmpty(carrierHtml))
            {
                this.InternalChildren.Add(new NotificationLineBreak());
                this.InternalChildren.Add(new NotificationParagraph(new NotificationHtml(carrierHtml)) { FontSize = GetFontSize(), FontFamily = FONT_FAMILY_STANDARD });
            }

            // Collaboration Url
            if (!string.IsNullOrEmpty(collaborationUrl))
            {
                // Only a null link text falls back to the URL; an empty string is kept as the link
                // text.
                collaborationLinkText = collaborationLinkText ?? collaborationUrl;
                this.InternalChildren.Add(new NotificationParagraph(new NotificationAnchor(new NotificationText(collaborationLinkText)) { Href = collaborationUrl }) { FontSize = GetFontSize(), FontFamily = FONT_FAMILY_STANDARD });
            }

            // Claim Rep Information
            if (!IsClaimRepDocEmpty(claimRepDoc))
            {
                this.InternalChildren.Add(new NotificationLineBreak());
                this.InternalChildren.Add(new NotificationClaimRepInfo(claimRepDoc));
            }
        }

        /// <summary>
        /// Treats the claim rep as empty when the document is null or every listed field is null or
        /// empty; a field holding only whitespace counts as content and keeps the section.
        /// </summary>
        protected static bool IsClaimRepDocEmpty(ClaimRepDoc claimRepDoc)
        {
            return
                claimRepDoc == null ||
                (
                    string.IsNullOrEmpty(claimRepDoc.Name) &&
                    string.IsNullOrEmpty(claimRepDoc.Position) &&
                    string.IsNullOrEmpty(claimRepDoc.Company) &&
                    string.IsNullOrEmpty(claimRepDoc.Street1) &&
                    string.IsNullOrEmpty(claimRepDoc.Street2) &&
                    string.IsNullOrEmpty(claimRepDoc.City) &&
                    string.IsNullOrEmpty(claimRepDoc.State) &&
                    string.IsNullOrEmpty(claimRepDoc.Country) &&
                    string.IsNullOrEmpty(claimRepDoc.PostalCode) &&
                    string.IsNullOrEmpty(claimRepDoc.Phone) &&
                    string.IsNullOrEmpty(claimRepDoc.Email));
        }
    }
}
