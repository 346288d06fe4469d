using Xunit;

// The framework keeps its container, logger and settings in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
