using System.Runtime.CompilerServices;

// the tests set the clock of Cysaren.Utils.Trial
[assembly: InternalsVisibleTo("Cysaren.Tests")]
