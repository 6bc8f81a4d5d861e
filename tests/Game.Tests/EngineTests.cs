using Xunit;

// All tests drive the one static engine stand-in, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
