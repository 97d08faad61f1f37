using Xunit;

// The tests share the program's settings, its static translations and the event broker's topics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
