/*
 * Identity of the program, shown by FormAbout (title, version, copyright).
 */
using System.Reflection;

[assembly: AssemblyTitle("EASY-Monitor CE")]
[assembly: AssemblyCopyright("SELDAVIK")]
[assembly: AssemblyVersion("1.0.0.0")]
