/*
 * DrawableControl marks a control as drawable and keeps its size, background and margin in its
 * Style. Those properties are read and written through Style's static helpers, given this control,
 * instead of fields on this class.
 */
using System.Xml.Serialization;
using UIT.Style;

namespace UIT.Controls {
    public abstract class DrawableControl : Control, IDrawableControl {
        public override bool IsDrawable {
            get {
                return true;
            }
        }

        [XmlIgnore]
        public UIT.Style.Style Style {
            // The getter creates a default Style when none exists, so it returns a Style even
            // after null was assigned. XmlIgnore keeps it out of XML serialization.
            get {
                if (style == null)
                    style = new UIT.Style.Style();
                return style;
            }
            set {
                this.style = value;
            }
        }

        private Style.Style style;
        public Unit Height {
            // Delegates to the Style helper with this control, so Height holds no value of its
            // own; Width, Background and Margin work the same way.
            get { return UIT.Style.Style.GetHeight(this); }
            set { UIT.Style.Style.SetHeight(this, value); }
        }

        public Unit Width {
            get { return UIT.Style.Style.GetWidth(this); }
            set { UIT.Style.Style.SetWidth(this, value); }
        }

        public Brush Background {
            get { return UIT.Style.Style.GetBackground(this); }
            set { UIT.Style.Style.SetBackground(this, value); }
        }

        public Thickness Margin {
            get { return UIT.Style.Style.GetMargin(this); }
            set { UIT.Style.Style.SetMargin(this, value); }
        }
    }
}
