using Xunit;

// The engine stand-in keeps one static scene and frame loop, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
