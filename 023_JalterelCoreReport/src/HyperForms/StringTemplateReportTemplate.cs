/*
 * Adapts an Antlr StringTemplate to IReportTemplate: callers add named values, then RenderToStream
 * renders the text and returns it as UTF-8 bytes in a new memory stream.
 */
using System;
using System.IO;
using System.Text;
using Antlr4.StringTemplate;


namespace Jalterel.Core.Report.HyperForms
{
    public class StringTemplateReportTemplate : IReportTemplate
    {
        private readonly Antlr4.StringTemplate.Template _stringTemplate;

        public StringTemplateReportTemplate(Template stringTemplate)
        {
            // A null argument is replaced by a fixed placeholder template, so the readonly field
            // is never null.
            _stringTemplate =
                stringTemplate
                ?? new Antlr4.StringTemplate.Template("This is a null template");
        }

        public Stream RenderToStream()
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(_stringTemplate.Render()));
        }

        public void AddToTemplate(string name, object value)
        {
            // An ArgumentException from Add is caught and dropped, so that assignment is ignored.
            try
            {
                _stringTemplate.Add(name, value);
            }
            catch (ArgumentException)
            {
               
            }
        }
    }
}
