// The files of this part name pdftron.Common in their using directives but call none of its types.
namespace pdftron.Common
{
}
