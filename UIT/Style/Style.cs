/*
 * Groups text, size, background and margin settings for a control. The static Get/Set pairs read
 * and write these values on a control's own Style object, shaped like XAML attached-property
 * accessors. They dereference control.Style, so that Style must be non-null.
 */
using System.Windows.Markup;
using UIT.Animations;
using UIT.Controls;
using UIT.Utils;

namespace UIT.Style {
    /// <summary>
    /// Abstraction dia ton style.
    /// </summary>
    public class Style {

        public Style() {
            // Text is created up front, so its settings can be assigned without a null check; the
            // other properties are left at their defaults.
            Text = new TextStyle();
        }

        public TextStyle Text {
            get;
            set;
        }

        public Unit Height {
            get;
            set;
        }

        public Unit Width {
            get;
            set;
        }

        public Brush Background {
            get;
            set;
        }

        public Thickness Margin {
            get;
            set;
        }

        /// <summary>
        /// Reads straight through to the control's Style object and does not copy any value.
        /// </summary>
        public static Thickness GetMargin(IDrawableControl control) {
            return control.Style.Margin;
        }

        public static void SetMargin(IDrawableControl control, Thickness value) {
            control.Style.Margin = value;
        }

        public static Unit GetHeight(IDrawableControl control) {
            return control.Style.Height;
        }

        public static void SetHeight(IDrawableControl control, Unit value) {
            control.Style.Height = value;
        }

        public static Unit GetWidth(IDrawableControl control) {
            return control.Style.Width;
        }

        public static void SetWidth(IDrawableControl control, Unit value) {
            control.Style.Width = value;
        }

        public static Brush GetBackground(IDrawableControl control) {
            return control.Style.Background;
        }

        public static void SetBackground(IDrawableControl control, Brush value) {
            control.Style.Background = value;
        }
    }
}
