using System.Runtime.CompilerServices;

// The tests reach the report designer's editor, grid and property panel, which are internal.
[assembly: InternalsVisibleTo("Ixrerio.Tests")]
