/*
 * Supplies a UIT context for tests that run without a Silverlight host: Use replaces the context
 * factory, so each request gets a new TestContext around its own plain UIT application. Services
 * it lacks return null, access checks refuse everything, and streams come from application
 * resources. Source is a bindable object that raises PropertyChanged on every set.
 */
using System;
using System.IO;
using UIT;
using UIT.Animations;
using UIT.VisualStates;

namespace UIT.Tests
{
    /// <summary>Test helper: a UIT context around a plain UIT application.</summary>
    public class TestContext : IUitContext
    {
        /// <summary>
        /// Each call of the factory makes a fresh TestContext, so contexts obtained separately
        /// don't share an application.
        /// </summary>
        public static void Use() { UIT.Context.GetContext = () => new TestContext(); }

        private readonly UIT.Application application = new UIT.Application();
        public UIT.Application Application { get { return application; } }
        public IStoryBoardManager Storyboard { get { return null; } }
        public IVisualStateManager VisualState { get { return null; } }
        public string Mode { get { return "Test"; } }
        public ISecurityContext Security { get { return null; } }
        /// <summary>
        /// Refuses every resource and verb.
        /// </summary>
        public bool IsAllowed(string resource, string verb) { return false; }
        public Stream GetStream(Uri uri) { return System.Windows.Application.GetResourceStream(uri).Stream; }
        public Uri ResolveUrl(Uri uri) { return uri; }
    }

    /// <summary>Test helper: a source object for bindings.</summary>
    public class Source : System.ComponentModel.INotifyPropertyChanged
    {
        private string name;
        private Source child;
        public string Name { get { return name; } set { name = value; Changed("Name"); } }
        public Source Child { get { return child; } set { child = value; Changed("Child"); } }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised on every set, even when the new value equals the old one.
        /// </summary>
        private void Changed(string property) { if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property)); }
    }
}
