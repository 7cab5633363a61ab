/*
 * Declares a named list type for category code and description pairs.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
	using System.Collections.Generic;

	public class CatCodeAndDescs : List<CatCodeAndDesc>
	{
	}
}
