using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("JournalModule.Tests")]
