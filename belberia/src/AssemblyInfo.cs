using System.Reflection;

// The program version, the one the About text shows ("ver. 1.0.9630.17462").
[assembly: AssemblyVersion("1.0.9630.17462")]
