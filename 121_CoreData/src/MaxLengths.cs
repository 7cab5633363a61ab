/*
 * Shared length limits; message template names are capped at 12.
 */
using Core.Sys;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class MaxLengths
    {
        public const int MessageTemplateName = 12;
    }
}
