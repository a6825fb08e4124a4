using System.Reflection;
using System.Runtime.InteropServices;

// General Information about the program; About shows the product, its version and the company.
[assembly: AssemblyTitle("FSQ Reports")]
[assembly: AssemblyDescription("Space allocation and age distribution reports of file system volumes")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("ZENRIVAN")]
[assembly: AssemblyProduct("FSQ Reports")]
[assembly: AssemblyCopyright("Copyright (c) ZENRIVAN")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
