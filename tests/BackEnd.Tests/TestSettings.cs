using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// Several parts' tests set process-wide state (RCONNECT_DATA, working folders, local servers): run them one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("BackEnd.Tests.FensterZuerst", "BackEnd.Tests")]

namespace BackEnd.Tests
{
    /// <summary>
    /// Runs the window tests first, the plug-in's and then the control's: under Mono a window driven on the
    /// test thread no longer gets its messages once other threads have shown windows or modal message boxes.
    /// </summary>
    public class FensterZuerst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName.Contains("AutoInstallation") ? 0 : c.DisplayName == "VvwControl" ? 1 : 2)
                .ThenBy(c => c.DisplayName);
        }
    }
}
