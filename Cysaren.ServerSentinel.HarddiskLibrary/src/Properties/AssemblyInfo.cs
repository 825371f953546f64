using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Cysaren.Tests")]
