/*
 * One day card expense entry: the charge fields of IExpenseDoc plus codes, a file number, a rate
 * and dates.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IDayCardExpenseDoc
    {
        string ActivityCode { get; set; }
        string ObjectCode { get; set; }
        DateTime Updated { get; set; }
        string FileNumber { get; set; }
        double Rate { get; set; }
        DateTime DayCardCompletedDate { get; set; }
        string CodeDesc { get; set; }
        double Amount { get; set; }
        string Code { get; set; }
        /// <summary>
        /// Hours and Miles are decimal while Amount and Rate are double, so arithmetic that mixes
        /// them needs an explicit conversion in C#.
        /// </summary>
        decimal Hours { get; set; }
        decimal Miles { get; set; }
        bool NoCharge { get; set; }
        bool PaidByEmployee { get; set; }
        bool PersonalCar { get; set; }
        bool Prorated { get; set; }
        WorkTypeEnum WorkType { get; set; }
    }
}
