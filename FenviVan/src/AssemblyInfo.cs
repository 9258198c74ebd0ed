using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("MelvaTix")]
[assembly: AssemblyVersion("4.0.1.9")]
