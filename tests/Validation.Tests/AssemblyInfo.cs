// The program keeps its state in static classes (StateHolder, DynamicBinder.Entries, the host holders),
// so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
