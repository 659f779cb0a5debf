using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("Envelomat")]
[assembly: AssemblyDescription("Envelomat - envelope printing")]
[assembly: AssemblyCompany("Envelomat Software")]
[assembly: AssemblyProduct("Envelomat")]
[assembly: AssemblyCopyright("Copyright © Envelomat Software 2026")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Envelomat.Tests")]
