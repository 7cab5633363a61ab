using Xunit;

// Windows Forms under Mono keeps one driver for the whole process: test classes that open windows must not run at
// the same time, so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
