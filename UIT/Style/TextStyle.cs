/*
 * TextStyle holds text colour, size and wrapping, defaulting to black, a Unit built from 10, and
 * no wrapping. The static get and set pairs read and write these values through
 * control.Style.Text, so each call acts on the style object attached to the given control rather
 * than on a standalone TextStyle.
 */
using UIT.Controls;

namespace UIT.Style {
    public class TextStyle {
        public TextStyle() {
            this.Color = Colors.Black;
            // Size starts from Unit's single-argument constructor with the number 10.
            this.Size = new Unit(10);
            this.Wrap = false;
        }

        private Color _Color;
        public Color Color {
            get { return _Color; }
            set { _Color = value; }
        }

        private Unit _Size;
        public Unit Size {
            get { return _Size; }
            set { _Size = value; }
        }

        private bool _Wrap;
        public bool Wrap {
            get { return _Wrap; }
            set { _Wrap = value; }
        }

        #region Statics
        /// <summary>
        /// Each static accessor dereferences control.Style.Text, so a null control fails at the
        /// call.
        /// </summary>
        public static Color GetColor(IDrawableControl control) {
            return control.Style.Text.Color;
        }

        public static void SetColor(IDrawableControl control, Color value) {
            control.Style.Text.Color = value;
        }

        public static Unit GetSize(IDrawableControl control) {
            return control.Style.Text.Size;
        }

        public static void SetSize(IDrawableControl control, Unit value) {
            control.Style.Text.Size = value;
        }

        public static bool GetWrap(IDrawableControl control) {
            return control.Style.Text.Wrap;
        }

        public static void SetWrap(IDrawableControl control, bool value) {
            control.Style.Text.Wrap = value;
        }
        #endregion
    }
}
