using Xunit;

// The engine stand-in, the tables and the event system keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
