namespace UIT.Style {
    public class SolidColorBrush : Brush {
        public SolidColorBrush() {
            // The default is fully opaque, on a scale of 0 to 100.
            opacity = 100;
        }

        public SolidColorBrush(Color color) : this() {
            this.color = color;
        }

        private Color color;

        /// <summary>
        /// Gets or sets the Color.
        /// </summary>
        /// <value>The Color.</value>
        public Color Color {
            get {
                return color;
            }
            set {
                color = value;
                OnPropertyChanged("Color");
            }
        }

        private int opacity;

        /// <summary>
        /// Gets or sets the opacity in procent (0-100)
        /// </summary>
        /// <value>The opacity.</value>
        public int Opacity {
            get {
                return opacity;
            }
            // No range check is made, so values outside 0 to 100 are stored as given.
            set {
                opacity = value;
                OnPropertyChanged("Opacity");
            }
        }
    }
}
