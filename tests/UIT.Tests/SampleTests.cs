/*
 * Drives the sample application end to end through Host.Run, feeding it text commands and reading
 * the text it prints. Run hooks Startup before the host starts, so the handler can capture the
 * running UIT application, watch for its Stop event and take the sample page from the root
 * visual's DataContext into fields the tests read afterwards. The output lists controls as
 * numbered lines, and input commands such as "click 2" or "type 1 ..." address controls by those
 * numbers.
 */
using System;
using System.IO;
using System.Windows;
using UIT.Controls.Input;
using UIT.Sample;
using Xunit;

namespace UIT.Tests
{
    public class SampleTests
    {
        private UIT.Application started;
        private bool stopped;
        private MyFirstPage page;

        /// <summary>Runs the application on the host with the given input, as Program does.</summary>
        private string Run(System.Windows.Application application, string input)
        {
            // Must be attached before Host.Run, because the startup happens inside that call.
            application.Startup += delegate
            {
                started = UIT.Context.Current.Application;
                started.Stop += delegate { stopped = true; };
                page = (MyFirstPage)((System.Windows.Controls.UserControl)application.RootVisual).DataContext;
            };
            var output = new StringWriter();
            // Returns only when the input is used up; with empty input the application starts,
            // prints its controls and stops.
            Host.Run(application, new StringReader(input), output);
            return output.ToString();
        }

        [Fact]
        public void StartShowsThePageAndStartsTheSampleApp()
        {
            string output = Run(new UIT.Sample.Sl.App(), "");
            Assert.Contains("[1] TextBox \"\"", output);
            Assert.Contains("[2] Button \"Click me\"", output);
            Assert.IsType<UIT.Sample.App>(started);
        }

        [Fact]
        public void ClickPutsSuccessInTheTextBox()
        {
            string output = Run(new UIT.Sample.Sl.App(), "click 2\n");
            Assert.Contains("[1] TextBox \"Success\"", output);
        }

        [Fact]
        public void TypingReachesTheUitTextBox()
        {
            Run(new UIT.Sample.Sl.App(), "type 1 hello world\n");
            Assert.Equal("hello world", page.FindControl<TextBox>("tb_my").Text);
        }

        [Fact]
        public void EndOfInputStopsTheApplication()
        {
            bool exited = false;
            var application = new UIT.Sample.Sl.App();
            application.Exit += delegate { exited = true; };
            Run(application, "");
            Assert.True(exited);
            Assert.True(stopped);
        }

        [Fact]
        public void PageLoadsFromAPathInTheApplication()
        {
            new UIT.Sample.Sl.App();
            MyFirstPage loaded = RendererManager.Load(new MyFirstPage(), "MyFirstPage.xaml");
            Assert.IsType<TextBox>(((UIT.Controls.Containers.StackPanel)loaded.Children[0]).Children[0]);
        }

        [Fact]
        public void SecondHostAppFindsTheSampleAppItself()
        {
            // UIT.Sl.Sample.App is a different host class from UIT.Sample.Sl.App; it is expected
            // to start the same UIT sample application and page and to react to clicks the same
            // way.
            string output = Run(new UIT.Sl.Sample.App(), "click 2\n");
            Assert.IsType<UIT.Sample.App>(started);
            Assert.IsType<MyFirstPage>(page);
            Assert.Contains("[1] TextBox \"Success\"", output);
        }

        [Fact]
        public void HostSaysSoForAnUnknownNumberAndGoesOn()
        {
            // "click 1" names the text box and "type 2 x" names the button, so both are reported
            // as missing; the last click still fills the text box, which shows the host went on
            // after the errors.
            string output = Run(new UIT.Sample.Sl.App(), "click 1\ntype 2 x\nclick 2\n");
            Assert.Contains("No button 1", output);
            Assert.Contains("No text box 2", output);
            Assert.Contains("[1] TextBox \"Success\"", output);
        }
    }
}
