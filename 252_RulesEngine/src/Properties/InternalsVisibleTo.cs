using System.Runtime.CompilerServices;

// The tests build the inspection manager over its inspector as the evaluation factories do (the manager's
// constructor is internal).
[assembly: InternalsVisibleTo("Ixrerio.Tests")]
// Shared's InspectionUtil builds the manager over the legacy inspector as 253's factory does (253, the remote
// rules engine's part, is not here).
[assembly: InternalsVisibleTo("Shared")]
