using System.Runtime.CompilerServices;

// The tests call the program's internal commands and start-up the way the program itself does.
[assembly: InternalsVisibleTo("Norvovik.Tests")]
