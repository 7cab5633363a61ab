using System.Runtime.CompilerServices;

// The tests reach the zip headers, the encryption stream and the compression engine, the parts of
// the zip job that run without a licence key.
[assembly: InternalsVisibleTo("Ixrerio.Tests")]
