/*
 * Combinable bit flags, one distinct bit each, so any subset can be set together.
 */
namespace xiwrapper
{
  using System;

  [Flags()]
  internal enum TestFlag
  {
    CDKey = 0x01,
    FakeConnections = 0x02,
    FakeConnectionsFailed = 0x04,
    FakeProcessing = 0x08,
    FakeProcessingSuccess = 0x10,
    FakeProcessingFailed = 0x20
  }
}
