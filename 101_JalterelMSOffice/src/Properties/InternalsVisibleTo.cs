using System.Runtime.CompilerServices;

// The tests reach the e-mail logic that runs without Outlook (parsing, body insertion).
[assembly: InternalsVisibleTo("Ixrerio.Tests")]
