namespace UIT {
    /// <summary>
    /// Enumerator that defines the rendering modes.
    /// </summary>
    public enum RenderingMode {
        /// <summary>
        /// No rendering mode.
        /// </summary>
        None = 0,
        /// <summary>
        /// Web rendering mode.
        /// </summary>
        Web = 1,
        /// <summary>
        /// WPF rendering mode.
        /// </summary>
        WPF = 2,
        /// <summary>
        /// Silverlight rendering mode.
        /// </summary>
        Silverlight = 3,
        /// <summary>
        /// Controls are rendered once; the renderers keep the elements up to date.
        /// </summary>
        RenderOnce = 4
    }
}
