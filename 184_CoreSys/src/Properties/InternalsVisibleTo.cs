using System.Runtime.CompilerServices;

// Core.Sys.XactDocs (006_CoreSys with 248_CoreSysXactDocs) builds on the ScaledXML document's and
// the double-zip provider's internal members.
[assembly: InternalsVisibleTo("Core.Sys.XactDocs")]
