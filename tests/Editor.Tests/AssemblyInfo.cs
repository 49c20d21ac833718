using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Editor.Tests.LastCollectionOrderer", "Editor.Tests")]

namespace Editor.Tests
{
    /// <summary>Runs the "Exit" collection, which closes the window, after every other one.</summary>
    public class LastCollectionOrderer : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName == "Exit");
        }
    }
}
