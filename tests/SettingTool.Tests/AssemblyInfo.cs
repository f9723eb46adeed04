using Xunit;

// The Controller, ConnectionFinder and ConnectorManager are process-wide singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
