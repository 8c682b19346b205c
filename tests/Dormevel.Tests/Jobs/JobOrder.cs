using System;
using System.Collections.Generic;
using System.Linq;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestCaseOrderer("Dormevel.Tests.Jobs.JobOrder", "Dormevel.Tests")]

namespace Dormevel.Tests.Jobs
{
    /// <summary>
    /// The jobs share one app and one server store, so they run in a fixed order of areas (the app's own
    /// order of use: start, settings, alerts, favorites, trips, account, search); within an area, xunit's order.
    /// </summary>
    public class JobOrder : ITestCaseOrderer
    {
        static readonly string[] Areas = { "Start", "Registration", "Server", "Account", "Search", "Favorites", "Trips", "Settings", "Push" };
        readonly DefaultTestCaseOrderer _default;

        public JobOrder(IMessageSink sink) => _default = new DefaultTestCaseOrderer(sink);

        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase =>
            _default.OrderTestCases(testCases).OrderBy(t => Area(t.TestMethod.TestClass.Class.Name));

        static int Area(string className)
        {
            var i = Array.FindIndex(Areas, a => className.EndsWith("." + a + "Tests"));
            return i < 0 ? Areas.Length : i;
        }
    }
}
