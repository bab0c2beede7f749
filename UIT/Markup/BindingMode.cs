namespace UIT.Markup {
    /// <summary>
    /// Enumerator that defines the direction of the data flow of a binding.
    /// </summary>
    public enum BindingMode {
        /// <summary>
        /// The target is updated once, when the binding is created.
        /// </summary>
        OneTime = 0,
        /// <summary>
        /// The target is updated when the source changes.
        /// </summary>
        OneWay = 1,
        /// <summary>
        /// Source and target update each other.
        /// </summary>
        TwoWay = 2
    }
}
