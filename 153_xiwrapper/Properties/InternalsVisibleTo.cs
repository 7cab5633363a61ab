using System.Runtime.CompilerServices;

// The tests reach the wizard's rules (paths, versions, product-key formatting) and the product-key
// exchange with the licensing server.
[assembly: InternalsVisibleTo("Ixrerio.Tests")]
