/*
 * Enumerates two binding modes: OneWay is zero and TwoWay is one.
 */
namespace Ixrerio.Data.CustomForms.Json.Enums
{
    public enum FormBindingMode
    {
        OneWay,
        TwoWay
    }
}
