/*
 * The result of the JSON form factory, exposing the estimate's stored form data.
 */
namespace Jalterel.Core.Project.CustomForms.Json
{
	public interface IJsonFormsData
	{
        IJsonFormsEstData Data { get; }
    }
}
