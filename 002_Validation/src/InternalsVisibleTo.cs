// The tests reach the program's internal classes (the checkers, EntryPruner, UnitLookup).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Validation.Tests")]
