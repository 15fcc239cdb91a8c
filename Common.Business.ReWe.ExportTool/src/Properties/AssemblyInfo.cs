using System.Runtime.CompilerServices;

// Die Aufgabenplanung (Accounting) ist intern; Tests und Beispiele rufen sie direkt auf.
[assembly: InternalsVisibleTo("BackEnd.Tests")]
[assembly: InternalsVisibleTo("Examples")]
