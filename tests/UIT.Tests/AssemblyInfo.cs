// Tests share static state (Application.Current, UIT.Context, RendererManager's events).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace UIT.Tests
{
    internal static class Loader
    {
        /// <summary>
        /// SlRendererManager looks x:Class types up in the assemblies loaded when it first needs
        /// one, so the sample is loaded before any test runs.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void LoadSample() { typeof(UIT.Sample.App).Assembly.GetName(); }
    }
}
