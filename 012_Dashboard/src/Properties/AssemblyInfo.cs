using System.Reflection;

// The Dashboard's version: the About box shows it, created content names it, and the self-update
// compares downloaded installers with it.
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
