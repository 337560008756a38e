using Xunit;

// The engine and the host are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("host", DisableParallelization = true)]
public class HostCollection
{
}
