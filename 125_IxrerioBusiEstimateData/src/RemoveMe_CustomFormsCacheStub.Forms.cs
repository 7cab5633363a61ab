// The rest of RemoveMe_CustomFormsCacheStub (the sample custom forms it hands out): the tree lacks this part.
// The form ids are the template ids of allMetadata, in its order after the bad-data entry; the forms' JSON
// templates are not in the tree, so each is the plainest template that deserializes: an empty one.
namespace Ixrerio.Busi.EstimateData
{
	public static partial class RemoveMe_CustomFormsCacheStub
	{
		private const string formId1 = "5c0ee004fafbca0001ebb0ab";
		private const string formId2 = "5c0ee333fafbca0001ebb0ad";
		private const string formId3 = "5c0ee29dd3cec50001a4d161";
		private const string formId4 = "5c0ee5d9fafbca0001ebb0b1";
		private const string formId5 = "5c0eee31fafbca0001ebb0b7";
		private const string formId6 = "5c0eec32d3cec50001a4d163";
		private const string formId7 = "5c0ee6aefafbca0001ebb0b3";
		private const string formId8 = "5c1f122d30138a000145725e";
		private const string formId9 = "5c1f122d30138a000145aaaa";
		private const string formId10 = "5c1f122d30138a000145aaab";
		private const string formId11 = "5c5381e3abeb840001c84556";

		private const string _jsonForm0 = "{}";
		private const string _jsonForm1 = "{}";
		private const string _jsonForm2 = "{}";
		private const string _jsonForm3 = "{}";
		private const string _jsonForm4 = "{}";
		private const string _jsonForm5 = "{}";
		private const string _jsonForm6 = "{}";
		private const string _jsonForm7 = "{}";
		private const string _jsonForm8 = "{}";
		private const string _jsonForm9 = "{}";
		private const string _jsonForm10 = "{}";
		private const string _jsonForm11 = "{}";
	}
}
