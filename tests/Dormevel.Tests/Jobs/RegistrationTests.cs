/*
 * Checks the app's IoC container after startup. It reads the container's private registration
 * dictionary by reflection and requires at least one Droid type among its keys. It then resolves
 * every registered type and fails, listing the names of those that throw or come back null.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Dormevel.Mobile.Core;
using Xunit;

namespace Dormevel.Tests.Jobs
{
    /// <summary>The container as App.OnCreate builds it through both Registrators.</summary>
    [Collection("app")]
    public class RegistrationTests
    {
        readonly AppFixture _app;
        public RegistrationTests(AppFixture app) => _app = app;

        [Fact]
        public void Every_registration_of_both_registrators_resolves()
        {
            var container = App.IoCContainer;
            var registered = ((IDictionary)container.GetType().GetField("_registrations", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(container)).Keys.Cast<Type>().ToList();
            Assert.Contains(registered, t => t.Namespace.StartsWith("Dormevel.Mobile.Droid"));
            var failed = registered.Where(t =>
            {
                // A thrown exception counts as a failure, like null, so one bad registration
                // doesn't stop the checks of the rest.
                try { return container.Resolve(t) == null; }
                catch (Exception) { return true; }
            }).Select(t => t.FullName).ToList();
            Assert.Empty(failed);
        }
    }
}
