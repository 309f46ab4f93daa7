using Xunit;

// The tests share the program's data folder, the registry and one records data file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
