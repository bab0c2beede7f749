/*
 * Tests the data providers. EnumerableDataProvider simply enumerates a collection.
 * ObjectDataProvider takes a type name and method names, creates a Business object and calls its
 * select, insert, update and delete methods, matching parameters by name. Business records each
 * insert, update and delete in the shared static Calls list, which tests clear before checking.
 * Further tests cover overload choice, cancelling object creation, parameters bound to the
 * consuming control's DataContext, and how failures surface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIT.Controls.Data;
using UIT.Controls.Data.Parameters;
using UIT.Markup;
using Xunit;

namespace UIT.Tests
{
    /// <summary>Test helper: the business class an ObjectDataProvider calls.</summary>
    public class Business
    {
        /// <summary>
        /// Static, so shared by every test. Each test that reads it clears it first.
        /// </summary>
        public static List<string> Calls = new List<string>();
        /// <summary>
        /// Example: prefix "n" and count 2 give "n1", "n2".
        /// </summary>
        public IEnumerable<string> Find(string prefix, int count) { return Enumerable.Range(1, count).Select(i => prefix + i); }
        /// <summary>
        /// These two Echo overloads differ only in their parameters. They let a test check that the
        /// overload is chosen by the names of the supplied parameters.
        /// </summary>
        public IEnumerable<string> Echo() { return new[] { "none" }; }
        public IEnumerable<string> Echo(string prefix) { return new[] { prefix }; }
        public IEnumerable<string> Measure([System.ComponentModel.TypeConverter(typeof(UIT.Converters.UnitConverter))] UIT.Style.Unit width) { return new[] { width.Type + " " + width.Value }; }
        public IEnumerable<string> OrdersOf(System.Security.Principal.IPrincipal user) { return new[] { "order of " + user.Identity.Name }; }
        public void Add(string name) { Calls.Add("add " + name); }
        public void Save(string name) { Calls.Add("save " + name); }
        public void Remove(string name) { Calls.Add("remove " + name); }
        /// <summary>
        /// Throws on every call. It lets a test see how a business exception is wrapped, and that a
        /// cancelled creation never reaches this method.
        /// </summary>
        public IEnumerable<string> Fail() { throw new InvalidOperationException("business failure"); }
    }

    public class Filter { public string Prefix { get; set; } }

    public class DataProviderTests
    {
        /// <summary>
        /// The prefix comes from a Binding to "Prefix" on whatever DataContext the consuming
        /// control has, and the count is fixed at 1. The select result is therefore that prefix
        /// followed by "1".
        /// </summary>
        private static ObjectDataProvider SelectOnly()
        {
            var provider = new ObjectDataProvider { TypeName = typeof(Business).AssemblyQualifiedName, SelectMethod = "Find" };
            provider.SelectParameters.Add(new Parameter { Name = "prefix", ValueBinding = new Binding("Prefix") });
            provider.SelectParameters.Add(new Parameter { Name = "count", Value = 1 });
            return provider;
        }

        private static ObjectDataProvider Provider(string select = "Find")
        {
            // Sets all four method names and no parameters. Each test adds the parameters its
            // operations need.
            return new ObjectDataProvider { TypeName = typeof(Business).AssemblyQualifiedName, SelectMethod = select, InsertMethod = "Add", UpdateMethod = "Save", DeleteMethod = "Remove" };
        }

        [Fact]
        public void EnumerableDataProviderEnumeratesItsCollection()
        {
            Assert.Equal(new object[] { 1, 2 }, new EnumerableDataProvider(new[] { 1, 2 }).Cast<object>());
            // A null collection enumerates as empty instead of throwing.
            Assert.Empty(new EnumerableDataProvider((System.Collections.IEnumerable)null).Cast<object>());
        }

        [Fact]
        public void ObjectDataProviderCallsTheMethodsWithParametersByName()
        {
            ObjectDataProvider provider = Provider();
            provider.SelectParameters.Add(new Parameter { Name = "prefix", Value = "n" });
            provider.SelectParameters.Add(new Parameter { Name = "count", Value = 2 });
            // Insert, update and delete each need their own "name" parameter, since every
            // operation has a separate parameter collection.
            foreach (var parameters in new[] { provider.InsertParameters, provider.UpdateParameters, provider.DeleteParameters })
                parameters.Add(new Parameter { Name = "name", Value = "x" });
            Assert.Equal(new object[] { "n1", "n2" }, provider.Cast<object>());
            Business.Calls.Clear();
            provider.Insert();
            provider.Update();
            provider.Delete();
            Assert.Equal(new[] { "add x", "save x", "remove x" }, Business.Calls);
        }

        [Fact]
        public void ArgumentsGoByNameToTheOverloadThatTakesThem()
        {
            ObjectDataProvider provider = Provider();
            // The parameters are added in the reverse of Find's signature order, yet the result is
            // still "n1", "n2", so arguments are matched by name, not by position.
            provider.SelectParameters.Add(new Parameter { Name = "count", Value = 2 });
            provider.SelectParameters.Add(new Parameter { Name = "prefix", Value = "n" });
            Assert.Equal(new object[] { "n1", "n2" }, provider.Cast<object>());

            ObjectDataProvider echo = Provider("Echo");
            // A single "prefix" parameter must select Echo(string) over the parameterless Echo.
            echo.SelectParameters.Add(new Parameter { Name = "prefix", Value = "x" });
            Assert.Equal(new object[] { "x" }, echo.Cast<object>());
        }

        [Fact]
        public void CancelledCreationRunsNoOperation()
        {
            ObjectDataProvider provider = Provider("Fail");
            provider.InsertParameters.Add(new Parameter { Name = "name", Value = "x" });
            // Cancelling creation must skip every operation. Select yields nothing instead of
            // reaching Fail, which would throw, and Insert records no call.
            provider.ObjectCreating += (sender, e) => e.Cancel = true;
            Business.Calls.Clear();
            Assert.Empty(provider.Select().Cast<object>());
            provider.Insert();
            Assert.Empty(Business.Calls);
        }

        [Fact]
        public void ParameterBindsToTheConsumersDataContext()
        {
            ObjectDataProvider provider = SelectOnly();
            var itemsControl = new ItemsControl { DataContext = new Filter { Prefix = "p" } };
            // Assigning the provider as DataSource lets the Prefix binding resolve against the
            // ItemsControl's DataContext, giving "p1".
            itemsControl.DataSource = provider;
            Assert.Equal(new object[] { "p1" }, provider.Select().Cast<object>());

            ObjectDataProvider gridProvider = SelectOnly();
            // The grid is created only for its side effect: becoming the provider's consumer,
            // whose DataContext supplies "g".
            new DataGrid { DataContext = new Filter { Prefix = "g" }, DataSource = gridProvider };
            Assert.Equal(new object[] { "g1" }, gridProvider.Select().Cast<object>());
        }

        [Fact]
        public void ErrorsComeOutAsExceptions()
        {
            // A provider with no SelectMethod must fail with InvalidOperationException rather than
            // return nothing.
            Assert.Throws<InvalidOperationException>(() => new ObjectDataProvider { TypeName = typeof(Business).AssemblyQualifiedName }.Select());
            Exception error = Assert.Throws<Exception>(() => Provider("Fail").Select());
            // The business exception surfaces two levels down, as the inner exception of the inner
            // exception of the thrown Exception.
            Assert.Equal("business failure", error.InnerException.InnerException.Message);
        }
    }
}
