/*
 * Delegate signature passing a WrapperContent value and the selected InstallVersionList.
 */
namespace xiwrapper
{
  internal delegate void InstallVersionsEventHandler(WrapperContent content, InstallVersionList selectedVersions);
}
