using System.Reflection;

[assembly: AssemblyCompany("VelriTec.Application")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCopyright("devhouse.example")]
[assembly: AssemblyDelaySign(false)]
[assembly: AssemblyDescription("")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("1.0.0")]
[assembly: AssemblyProduct("VelriTec.Application")]
[assembly: AssemblyTitle("VelriTec.Application")]
[assembly: AssemblyVersion("1.0.0.0")]
