/*
 * Copies each listed property of one custom item doc onto an existing destination by direct
 * assignment. This covers the description, price, pattern, unit and note fields, plus the sample
 * type, labor rate, asbestos test, area of loss and company ID. Properties not assigned here keep
 * their destination values.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class CustomItemDocExtensions
    {
        public static void CopyTo(this ICustomItemDoc source, ICustomItemDoc dest)
        {
            dest.Cat = source.Cat;
            dest.Color = source.Color;
            dest.Company = source.Company;
            dest.Desc = source.Desc;
            dest.MaterialWidth = source.MaterialWidth;
            dest.Note = source.Note;
            dest.PatternOffset = source.PatternOffset;
            dest.PatternWidth = source.PatternWidth;
            dest.Price = source.Price;
            dest.Room = source.Room;
            dest.Sel = source.Sel;
            dest.Unit = source.Unit;
            dest.LanneraID = source.LanneraID;

            dest.SampleType = source.SampleType;
            dest.LaborRate = source.LaborRate;
            dest.AsbestosTest = source.AsbestosTest;
            dest.AreaOfLoss = source.AreaOfLoss;
            dest.CompanyID = source.CompanyID;
        }
    }
}
