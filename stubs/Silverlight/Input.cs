// Stand-in for the Silverlight runtime (System.Windows.Input): only the members this project calls.
using System;

namespace System.Windows.Input
{
    [Flags]
    public enum ModifierKeys { None = 0, Alt = 1, Control = 2, Shift = 4 }

    /// <summary>The modifier keys held; the host holds them while it sends a key.</summary>
    public static class Keyboard
    {
        public static ModifierKeys Modifiers { get; internal set; }
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(int platformKeyCode) { PlatformKeyCode = platformKeyCode; }

        public int PlatformKeyCode { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}
