using System;

namespace UIT {
    /// <summary>
    /// The ambient UIT context: made by GetContext on first use, and made again after GetContext
    /// is set.
    /// </summary>
    public static class Context {
        private static Func<IUitContext> getContext;
        private static IUitContext current;

        public static Func<IUitContext> GetContext {
            get { return getContext; }
            set {
                getContext = value;
                current = null;
            }
        }

        public static IUitContext Current {
            get {
                if (current == null && getContext != null) current = getContext();
                return current;
            }
        }
    }
}
