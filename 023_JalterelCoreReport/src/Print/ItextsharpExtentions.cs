/*
 * Extension helpers for filling PDF forms with iTextSharp. GetPdfReader opens the PDF bytes a data
 * provider maps to a form name. FillFromMapping walks every AcroForm field of a stamper and writes
 * the mapped values: images into pushbuttons, shrink-to-fit sizing for text, images drawn into
 * page content for signatures, and normalised 0/1 values for checkboxes. It then flattens the form
 * and closes the stamper. SetFontToFit relies on GetPdfWriter, GetRectangle and GetTextHeight.
 * AddDocument appends every page of another PDF file to a document being written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Jalterel.Core.Project.Busi;
using Font = iTextSharp.text.Font;
using Image = iTextSharp.text.Image;
using Rectangle = iTextSharp.text.Rectangle;

namespace Jalterel.Core.Report.Print
{ 
    public static class ItextsharpExtentions
    {
        /// <summary>
        /// Returns false when the provider has no bytes for the form or when PdfReader throws on
        /// them; any exception is swallowed and the out reader is left null.
        /// </summary>
        public static bool GetPdfReader(this IGeneralDataProvider provider, string formName, out PdfReader pdfReader)
        {
            pdfReader = null;
            if (provider.GetReportMappedPDFBytes(formName, out var bytes))
                try
                {
                    pdfReader = new PdfReader(bytes);
                    return true;
                }
                catch
                {
                    pdfReader = null;
                }

            return false;
        }

        /// <summary>
        /// Sets the font size field to fit the container
        /// Currently is limited to TextField acro types as I can't find
        /// a suitable abstraction that allows width, height, font, and font size to
        /// be accessible yet containing the method SetText
        /// </summary>
        /// <param name="acro">Pdf Form</param>
        /// <param name="key">Field key</param>
        /// <param name="text">Set value to the form</param>
        public static void SetFontToFit(this AcroFields acro, string key, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            // The field's first widget dictionary is decoded into a temporary TextField so that
            // its font and size follow the field's own appearance settings.
            PdfDictionary item = acro.GetFieldItem(key).GetValue(0);
            PdfWriter pdfWriter = acro.GetPdfWriter();
            float[] pos = acro.GetFieldPositions(key);
            Rectangle dimension = acro.GetRectangle(key);
            TextField textField = new TextField(pdfWriter, dimension, "fieldName");
            try
            {
                acro.DecodeGenericDictionary(item, textField);
                textField.Text = text;
                // A field without a font falls back to the library's default BaseFont.
                BaseFont baseFont = textField.Font ?? BaseFont.CreateFont();
                float fontSize = textField.FontSize;
                if (baseFont != null)
                {
                    float fontWidth = baseFont.GetWidthPoint(text, fontSize);
                    ColumnText column = new ColumnText(textField.GetAppearance());
                    Font font = new Font(baseFont, fontSize);
                    Cell cell = new Cell(new Paragraph(text)
                    {
                        Font = font
                    });
                    PdfCell colCell = new PdfCell(cell, 0, 0.0f, dimension.Right, 0.0f, 0.0f, 0.0f);

                    // Font size drops in 0.5 pt steps while the text is wider than the field or
                    // taller than GetTextHeight allows, and never goes below 0.5. Width grows
                    // linearly with size: text 120 pt wide at 12 pt in a 100 pt field fits at 10
                    // pt, where the loop stops. The new "textsize" is written only when shrinking
                    // happened; the field's value itself is not set here.
                    if (dimension.Width < fontWidth || dimension.Height < GetTextHeight(textField))
                    {
                        while (fontSize > 0.5f && (dimension.Width < fontWidth || dimension.Height < GetTextHeight(textField)))
                        {
                            fontSize = fontSize - 0.5f;
                            fontWidth = baseFont.GetWidthPoint(text, fontSize);
                            textField.FontSize = fontSize;
                        }
                        acro.SetFieldProperty(key, "textsize", fontSize, null);
                    }
                }
            }
            catch (Exception ex)
            {

                // On failure the field keeps its original text size.
                Console.WriteLine(ex.Message);
            }
        }

        public static PdfWriter GetPdfWriter(this AcroFields acro)
        {
            // Reads AcroFields' non-public "Writer" field by reflection; this throws if that field
            // is absent.
            return typeof(AcroFields).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .FirstOrDefault(field => field.Name == "Writer" && field.FieldType == typeof(PdfWriter))
                .GetValue(acro) as PdfWriter;
        }

        public static Rectangle GetRectangle(this AcroFields acro, string key)
        {
            float[] pos = acro.GetFieldPositions(key);
            // GetFieldPositions returns five floats per widget (page, llx, lly, urx, ury), and
            // only the first widget's corners are used.
            Rectangle rec = new Rectangle(pos[1], pos[2], pos[3], pos[4]);
            return rec;
        }

        /// <summary>
        /// Lays out the field's text in a PdfCell as wide as the field box's right edge, using the
        /// field's font or Courier at the field's size, and returns the cell height.
        /// </summary>
        public static float GetTextHeight(this TextField textField)
        {
            Font font = textField.Font != null
                ? new Font(textField.Font, textField.FontSize)
                : new Font(Font.COURIER) {Size = textField.FontSize};
            return new PdfCell(new Cell(new Paragraph(textField.Text)
            {
                Font = font
            }), 0, 0.0f, textField.Box.Right, 0.0f, 0.0f, 0.0f).Height;
        }

        public static void FillFromMapping(this PdfStamper stamper, Dictionary<string, string> mapping)
        {
            var form = stamper.AcroFields;
            // Keys are copied to an array first because the loop removes and replaces fields,
            // which changes the form's field collection.
            var fieldKeys = new string[form.Fields.Keys.Count];
            form.Fields.Keys.CopyTo(fieldKeys, 0);
            foreach (string fieldKey in fieldKeys)
            {
               
                // An unmapped field gets a null value.
                mapping.TryGetValue(fieldKey, out var columnName);
                var item = form.GetFieldItem(fieldKey);
                var type = form.GetFieldType(fieldKey);
                var positions = form.GetFieldPositions(fieldKey);
                if (type == AcroFields.FIELD_TYPE_PUSHBUTTON)
                {
                   
                    // A mapped pushbutton value is read as Base64 image data and shown icon-only
                    // at proportional scale; text that is not valid Base64 makes FromBase64String
                    // throw.
                    byte[] photoBytes = string.IsNullOrEmpty(columnName) ? null : Convert.FromBase64String(columnName);
                    if (photoBytes != null && photoBytes.Length > 0)
                    {
                        PushbuttonField recover = form.GetNewPushbuttonFromField(fieldKey);
                        recover.Layout = PushbuttonField.LAYOUT_ICON_ONLY;
                        recover.Visibility = BaseField.VISIBLE;
                        recover.ProportionalIcon = true;
                        recover.Image = Image.GetInstance(photoBytes);
                        form.ReplacePushbuttonField(fieldKey, recover.Field);
                    }
                }
                // Text fields only get their size adjusted here; the value itself is written by
                // the final SetField branch, because text fields match neither signature nor
                // checkbox.
                if (type == AcroFields.FIELD_TYPE_TEXT)
                {
                    SetFontToFit(form, fieldKey, columnName);
                }
                // This chain is separate from the two ifs above, so mapped pushbutton and text
                // fields also reach the final SetField branch.
                if (type == AcroFields.FIELD_TYPE_SIGNATURE)
                {
                    // The signature box comes from the stamper's signature appearance when there
                    // is one, otherwise from the field's first widget position.
                    Rectangle box = stamper.SignatureAppearance?.Rect ?? new Rectangle(positions[1], positions[2], positions[3], positions[4]);
                    byte[] imageBytes;
                    if (string.IsNullOrEmpty(columnName))
                    {
                        // An empty value produces a plain white JPEG three times the box size, so
                        // the signature area still gets an image.
                        using (Bitmap bmp = new Bitmap((int)box.Width * 3, (int)box.Height * 3))
                        {
                            using (Graphics g = Graphics.FromImage(bmp))
                            {
                                g.Clear(Color.White);
                            }
                            var bitmapStream = new MemoryStream();
                            bmp.Save(bitmapStream, ImageFormat.Jpeg);
                            imageBytes = bitmapStream.ToArray();
                        }
                    }
                    else
                    {
                        imageBytes = Convert.FromBase64String(columnName);
                    }
                    // The field is removed and the image is drawn beneath the page content, scaled
                    // to the box and placed at its lower-left corner; positions[0] is the field's
                    // page.
                    form.RemoveField(fieldKey);
                    Image bitmap = Image.GetInstance(imageBytes);
                    bitmap.ScaleToFit(box.Width, box.Height);
                    bitmap.SetAbsolutePosition(box.Left, box.Bottom);
                    stamper.GetUnderContent(Convert.ToInt32(positions[0])).AddImage(bitmap);
                }
                else if (type == AcroFields.FIELD_TYPE_CHECKBOX)
                {
                    // Checkboxes always receive "0" or "1", so an unmapped checkbox is set to "0".
                    columnName = ConvertToBoolString(columnName);
                    form.SetField(fieldKey, columnName);
                }
                else if (columnName != null)
                {
                    form.SetField(fieldKey, columnName);
                }
            }
            // Flattening and closing end the stamper's use; the caller cannot write to it
            // afterwards.
            stamper.FormFlattening = true;
            stamper.Close();
        }

        /// <summary>
        /// Maps a value to "0" or "1". Null or blank gives "0", and "1" or "0" (after trimming)
        /// pass through. Otherwise a boolean is tried ("true" gives "1"), then a number parsed
        /// under the current culture ("2.5" gives "1", "-3" gives "0"). Anything else, such as
        /// "abc", gives "0".
        /// </summary>
        public static string ConvertToBoolString(string value)
        {
            var colValue = value?.Trim();
            var result = string.IsNullOrEmpty(colValue) ? "0" : colValue;
            if (result != "0" && result != "1")
            {
                try
                {
                    result = Convert.ToString(Convert.ToBoolean(value) ? 1 : 0);
                    return result;
                }
                catch{}

                try
                {
                    result = Convert.ToString(Convert.ToDouble(value) > 0 ? 1 : 0);
                    return result;
                }
                catch{}

                result = "0";
            }
            return result;
        }

        
        /// <summary>
        /// Pages are 1-based in the reader. The page size is set before NewPage so that the new
        /// page takes that size, and each imported page is stamped at the origin. The reader is
        /// closed once all pages are copied.
        /// </summary>
        public static void AddDocument(this PdfWriter writer, string filePath, Document document)
        {
            PdfContentByte cb = writer.DirectContent;
            PdfReader reader = new PdfReader(filePath);
            for (int i = 0; i < reader.NumberOfPages; i++)
            {
                document.SetPageSize(reader.GetPageSize(i + 1));
                document.NewPage();
                PdfImportedPage page = writer.GetImportedPage(reader, i + 1);
                cb.AddTemplate(page, 0, 0);
            }
            reader.Close();
        }
    }
}
