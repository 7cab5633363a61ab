using System.Runtime.CompilerServices;

// The tests build the inspection manager over its inspector as the evaluation factories do (the manager's
// constructor is internal).
[assembly: InternalsVisibleTo("Ixrerio.Tests")]
