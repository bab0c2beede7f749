// Tests share static state (Application.Current, UIT.Context, RendererManager's events).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
