/*
 * Tests the Silverlight layer: starting a UIT application from a Silverlight host, access checks
 * through ACL rules, commands run through WPF command objects, buttons and key bindings, a
 * user-name data parameter, and the value converters between UIT style types and System.Windows
 * types. RunTestApplication runs the host on a test page with the given input and returns the UIT
 * application captured at startup. Tally counts Redo and Undo in a static field, so tests compare
 * against the count read beforehand. Converter classes that can't be named from here are created
 * by reflection through Internal.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using UIT.Commands;
using UIT.Silverlight.Renderers;
using Xunit;
using Media = System.Windows.Media;
using SW = System.Windows;

namespace UIT.Tests
{
    /// <summary>Test helper: a command that counts without a target.</summary>
    public class Tally : BaseCommand
    {
        /// <summary>
        /// Static and never reset, so tests record it first and compare against that value rather
        /// than zero.
        /// </summary>
        public static int Count;
        /// <summary>
        /// Undoable, so the command processor can call Undo, which the tests use to bring Count
        /// back.
        /// </summary>
        public override CommandType CommandType { get { return CommandType.Undoable; } }
        public override void Redo() { Count++; }
        public override void Undo() { Count--; }
    }

    /// <summary>Test helper: the UIT application that a test Silverlight application starts.</summary>
    public class TestUitApp : UIT.Application
    {
        public bool Started, Stopped;
        public TestUitApp()
        {
            // Registers Tally under two names; the tests grant Execute only on /Commands/tally.
            CommandProcessor.Manager.RegisterCommand<Tally>("tally");
            CommandProcessor.Manager.RegisterCommand<Tally>("locked");
            Start += delegate { Started = true; };
            Stop += delegate { Stopped = true; };
        }
    }

    public class SilverlightTests
    {
        /// <summary>
        /// Creates a converter by type name from the assembly that holds SlRendererManager; a
        /// misspelt name makes GetType return null and CreateInstance throw.
        /// </summary>
        private static IValueConverter Internal(string name)
        {
            return (IValueConverter)Activator.CreateInstance(typeof(SlRendererManager).Assembly.GetType("UIT.Silverlight.Converters." + name));
        }

        private static TestUitApp RunTestApplication(TextWriter output, string input = "")
        {
            // ApplicationType names the UIT application the host creates; StartupUri points to the
            // page resource inside this test assembly.
            var application = new UIT.Silverlight.Application { ApplicationType = typeof(TestUitApp), StartupUri = new Uri("/UIT.Tests;component/Pages/TestPage.xaml", UriKind.Relative) };
            TestUitApp uitApplication = null;
            // Captured inside Startup so the caller gets the same UIT application the host ran.
            application.Startup += delegate { uitApplication = (TestUitApp)UIT.Context.Current.Application; };
            // Runs until the input ends; the default empty input starts the application and stops
            // it at once.
            SW.Host.Run(application, new StringReader(input), output);
            // Checks that StartupUri led to a TestPage being the root visual's data context.
            Assert.IsType<TestPage>(((System.Windows.Controls.UserControl)application.RootVisual).DataContext);
            return uitApplication;
        }

        [Fact]
        public void ApplicationStartsShowsTheStartPageAndStops()
        {
            var output = new StringWriter();
            TestUitApp application = RunTestApplication(output);
            Assert.True(application.Started);
            Assert.True(application.Stopped);
            Assert.Contains("TextBox", output.ToString());
            Assert.Contains("Button \"OK\"", output.ToString());
        }

        [Fact]
        public void ContextAnswersFromTheAclRules()
        {
            var context = new UIT.Silverlight.Context();
            // The handler adds "editor" to the roles this context asks for; contexts created later
            // without the handler add none.
            context.RolesNeeded += roles => roles.Add("editor");
            NAcl.AclManager.Allow("/Docs", "Edit", "editor");
            // The deny on the deeper path is expected to win for /Docs/Secret even though /Docs
            // allows editors.
            NAcl.AclManager.Deny("/Docs/Secret", "Edit", null);
            // /Docs/Letter has no rule of its own and is expected to take the /Docs allow; the
            // Print verb and the /Other path match no allow and are refused.
            Assert.True(context.IsAllowed("/Docs/Letter", "Edit"));
            Assert.False(context.IsAllowed("/Docs/Secret", "Edit"));
            Assert.False(context.IsAllowed("/Docs/Letter", "Print"));
            Assert.False(context.IsAllowed("/Other", "Edit"));
            // A rule with a null role is expected to hold for a context with no roles, while the
            // editor rule is not.
            NAcl.AclManager.Allow("/Open", "Read", null);
            Assert.True(new UIT.Silverlight.Context().IsAllowed("/Open", "Read"));
            Assert.False(new UIT.Silverlight.Context().IsAllowed("/Docs/Letter", "Edit"));
        }

        [Fact]
        public void CommandRunsThroughTheRunningApplication()
        {
            TestUitApp application = RunTestApplication(TextWriter.Null);
            // Rules go to the static AclManager; each test that needs /Commands/tally grants it
            // itself.
            NAcl.AclManager.Allow("/Commands/tally", "Execute", null);
            NAcl.AclManager.Allow("/Commands/guarded", "Execute", "admin");
            Assert.True(new UIT.WPF.Command("tally").CanExecute(null));
            // "guarded" is allowed only for the admin role, which nothing supplies here, so
            // CanExecute is false.
            Assert.False(new UIT.WPF.Command("guarded").CanExecute(null));
            int before = Tally.Count;
            // Tally's Redo takes no argument, so the 5 has no effect on the count, which rises by
            // one.
            new UIT.WPF.Command("tally").Execute(5);
            Assert.Equal(before + 1, Tally.Count);
            // The count going back after Undo on the application's processor shows that Execute
            // went through that processor.
            application.CommandProcessor.Undo();
            Assert.Equal(before, Tally.Count);
        }

        [Fact]
        public void ButtonThatNamesAGrantedCommandRunsItOnAClick()
        {
            NAcl.AclManager.Allow("/Commands/tally", "Execute", null);
            int before = Tally.Count;
            // Two clicks on controls 3 and 4 of the test page, but only one increment is expected.
            TestUitApp application = RunTestApplication(TextWriter.Null, "click 3\nclick 4\n");
            Assert.Equal(before + 1, Tally.Count);
            application.CommandProcessor.Undo();
            Assert.Equal(before, Tally.Count);
        }

        [Fact]
        public void KeyBindingOfAContainerRunsItsCommandForTheKeyWithItsModifiers()
        {
            NAcl.AclManager.Allow("/Commands/tally", "Execute", null);
            int before = Tally.Count;
            // Three key lines on control 1: only the first, code 83 with Control, is expected to
            // match the container's binding; the same code without Control and code 84 with
            // Control must not run the command.
            RunTestApplication(TextWriter.Null, "key 1 83 Control\nkey 1 83\nkey 1 84 Control\n");
            Assert.Equal(before + 1, Tally.Count);
        }

        [Fact]
        public void UserNameParameterPassesTheSignedInUser()
        {
            RunTestApplication(TextWriter.Null);
            var provider = new UIT.Controls.Data.ObjectDataProvider { TypeName = typeof(Business).AssemblyQualifiedName, SelectMethod = "OrdersOf" };
            provider.SelectParameters.Add(new UIT.Controls.Data.Parameters.UserNameParameter { Name = "user" });
            System.Security.Principal.IPrincipal before = System.Threading.Thread.CurrentPrincipal;
            // The thread principal is replaced with user "ann"; the parameter is expected to pass
            // that name, so OrdersOf yields "order of ann".
            System.Threading.Thread.CurrentPrincipal = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity("ann"), new[] { "clerk" });
            try
            {
                Assert.Equal(new object[] { "order of ann" }, System.Linq.Enumerable.Cast<object>(provider.Select()));
            }
            finally
            {
                // Restored in finally so later code on this thread sees the old principal even if
                // the assert fails.
                System.Threading.Thread.CurrentPrincipal = before;
            }
        }

        [Fact]
        public void UnitConverterMapsGridLengthsAndDoubles()
        {
            IValueConverter converter = Internal("UnitConverter");
            Type gridLength = typeof(SW.GridLength);
            // A percent maps to star sizing with the same number: 30% becomes 30*.
            Assert.Equal(new SW.GridLength(30, SW.GridUnitType.Star), converter.Convert(new Style.Unit(30, Style.UnitType.Percent), gridLength, null, CultureInfo.InvariantCulture));
            // A unit with no type becomes an absolute GridLength of the same size, 12 to 12.
            Assert.Equal(new SW.GridLength(12), converter.Convert(new Style.Unit(12), gridLength, null, CultureInfo.InvariantCulture));
            // A unit of negative infinity converts to GridLength.Auto, and Auto converts back to
            // it.
            Assert.Equal(SW.GridLength.Auto, converter.Convert(new Style.Unit(double.NegativeInfinity), gridLength, null, CultureInfo.InvariantCulture));
            Assert.Equal(new Style.Unit(double.NegativeInfinity), converter.ConvertBack(SW.GridLength.Auto, typeof(Style.Unit), null, CultureInfo.InvariantCulture));
            Assert.Equal(new Style.Unit(2, Style.UnitType.Percent), converter.ConvertBack(new SW.GridLength(2, SW.GridUnitType.Star), typeof(Style.Unit), null, CultureInfo.InvariantCulture));
            // With double as the target a plain unit gives its number, Unit.Empty gives NaN, and a
            // percent has no double form and throws NotSupportedException.
            Assert.Equal(12.0, converter.Convert(new Style.Unit(12), typeof(double), null, CultureInfo.InvariantCulture));
            Assert.Equal(double.NaN, converter.Convert(Style.Unit.Empty, typeof(double), null, CultureInfo.InvariantCulture));
            Assert.Throws<NotSupportedException>(() => converter.Convert(new Style.Unit(5, Style.UnitType.Percent), typeof(double), null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void ThicknessAndWrapConvert()
        {
            Assert.Equal(new SW.Thickness(1, 2, 3, 4), Internal("ThicknessConverter").Convert(new Style.Thickness(1, 2, 3, 4), typeof(SW.Thickness), null, CultureInfo.InvariantCulture));
            // true maps to Wrap and false to NoWrap.
            Assert.Equal(SW.TextWrapping.Wrap, Internal("WrappingConverter").Convert(true, typeof(SW.TextWrapping), null, CultureInfo.InvariantCulture));
            Assert.Equal(SW.TextWrapping.NoWrap, Internal("WrappingConverter").Convert(false, typeof(SW.TextWrapping), null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void ColorConverterGoesToColourAndBrushAndBack()
        {
            var converter = new UIT.Silverlight.Converters.ColorConverter();
            // The test expects the uint read as ARGB bytes from high to low: alpha 0x80, then
            // 0x10, 0x20 and 0x30.
            var colour = new Style.Color(0x80102030u);
            Assert.Equal(Media.Color.FromArgb(0x80, 0x10, 0x20, 0x30), converter.Convert(colour, typeof(Media.Color), null, CultureInfo.InvariantCulture));
            // With Brush as the target the same colour comes back inside a SolidColorBrush,
            // checked here through its green byte.
            var brush = (Media.SolidColorBrush)converter.Convert(colour, typeof(Media.Brush), null, CultureInfo.InvariantCulture);
            Assert.Equal(0x20, brush.Color.G);
            // Converting back is compared by Value, so the round trip must keep all four bytes.
            Assert.Equal(colour.Value, ((Style.Color)converter.ConvertBack(Media.Color.FromArgb(0x80, 0x10, 0x20, 0x30), typeof(Style.Color), null, CultureInfo.InvariantCulture)).Value);
        }

        [Fact]
        public void BrushConverterMakesSolidAndRadialBrushes()
        {
            var fallback = new Media.SolidColorBrush();
            // The fallback is what the converter gives for null input, checked by reference at the
            // end.
            var converter = new UIT.Silverlight.Converters.BrushConverter(fallback);
            // Opacity 50 on the UIT brush becomes 0.5 on the Silverlight brush, and red keeps its
            // full red byte.
            var solid = (Media.SolidColorBrush)converter.Convert(new Style.SolidColorBrush(Style.Colors.Red) { Opacity = 50 }, typeof(Media.Brush), null, CultureInfo.InvariantCulture);
            Assert.Equal(0.5, solid.Opacity);
            Assert.Equal(255, solid.Color.R);

            // The origin (0.25, 0.75) and the blue stop at offset 1 must carry over unchanged.
            var radial = new Style.RadialGradientBrush { GradientOrigin = new UIT._2D.Point(0.25, 0.75) };
            radial.GradientStops.Add(new Style.GradientStop { Color = Style.Colors.Blue, Offset = 1 });
            var converted = (Media.RadialGradientBrush)converter.Convert(radial, typeof(Media.Brush), null, CultureInfo.InvariantCulture);
            Assert.Equal(new SW.Point(0.25, 0.75), converted.GradientOrigin);
            Assert.Equal(255, converted.GradientStops[0].Color.B);
            Assert.Equal(1.0, converted.GradientStops[0].Offset);

            // Assert.Same: the very fallback instance, not a copy of it.
            Assert.Same(fallback, converter.Convert(null, typeof(Media.Brush), null, CultureInfo.InvariantCulture));
        }
    }
}
