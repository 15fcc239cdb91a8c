using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("BackEnd.Tests")]
