/*
 * Pairs a code string with a name string; both are null in a default value.
 */
namespace Ixrerio.MP.VelmeRo.ViewModels
{
    struct DataStruct
    {
        public string code;
        public string name;
    }
}
