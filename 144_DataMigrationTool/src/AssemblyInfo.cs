using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Core.Data;

[assembly: AssemblyCompany("Fendanex Solutions, Inc.")]
[assembly: AssemblyProduct("Field Trickle")]
[assembly: AssemblyCopyright("Copyright ©  2017")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: ComVisible(false)]

[assembly: AssemblyDescription("")]
#if false // Core.Data.AssemblyVersion (the version the build stamps into each assembly) is in no part.
[assembly: AssemblyFileVersion(AssemblyVersion.Version)]
#endif
[assembly: CLSCompliant(true)]
