namespace JsStubGenerator {
    /// <summary>
    /// Only two states: Exposed is 0 and Hidden is 1, by declaration order.
    /// </summary>
    public enum JsStubVisibility {
        Exposed,
        Hidden
    }
}
