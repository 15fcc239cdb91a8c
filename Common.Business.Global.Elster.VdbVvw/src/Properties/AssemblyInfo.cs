using System.Runtime.CompilerServices;

// Beispiele und Tests setzen die VDB-Einstellungen (Adresse des lokalen Stand-ins, Anmeldung).
[assembly: InternalsVisibleTo("Examples")]
[assembly: InternalsVisibleTo("BackEnd.Tests")]
