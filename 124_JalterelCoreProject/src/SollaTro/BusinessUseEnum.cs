/*
 * Three-way flag for business use, allowing an unspecified answer.
 */
namespace Jalterel.Core.Project.SollaTro
{
    public enum BusinessUseEnum
    {
        /// <summary>
        /// Value zero, so an unset field of this type reads as this.
        /// </summary>
        NotSpecified,
        NotUsedForBusiness,
        UsedForBusiness
    }
}
