namespace Core.Interface.IDatabase
{
/// <summary>
/// A utility enumerated type to specify which fields of a structure to compare or
/// consider in comparings. Some fileds are not always included in comparings so
/// we wouldn't limit the comparings just because some field is not considered, we
/// would merely not consider that field in the low level comparing.
/// </summary>
public enum
   FieldsToCompareEnum
{
/// <summary>
/// The values widen in order. The key classes shown ignore this argument.
/// </summary>
Key /* just compare keys */,
SelectionItem /* compare keys and selection items */,
All /* compare all fields */
}
}
