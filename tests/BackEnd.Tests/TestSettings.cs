using Xunit;

// Several parts' tests set process-wide state (RCONNECT_DATA, working folders, local servers): run them one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
