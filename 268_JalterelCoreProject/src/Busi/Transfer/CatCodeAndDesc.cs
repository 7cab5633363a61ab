/*
 * Pairs a category code with its description; being a struct, it is copied on assignment.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
    public struct CatCodeAndDesc
    {
        public string Code;
        public string Desc;
    }
}
