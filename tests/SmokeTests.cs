using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
public class SmokeTests { [Fact] public void Runs() { Assert.True(true); } }
