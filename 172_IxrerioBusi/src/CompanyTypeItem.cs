/*
 * Pairs a company type code with its display text; ToString returns that text, or the type name
 * when Description is null, so list controls show it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Ixrerio.Data;

namespace Ixrerio.Busi
{
    public class CompanyTypeItem
    {
        public string Code { get; set; }
        
        public string Description { get; set; }

        public CompanyTypeItem(string code, string description)
        {
            Code = code;
            Description = description;
        }

        public override string ToString()
        {
            return Description ?? base.ToString();
        }
    }
}
