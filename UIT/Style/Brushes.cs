/*
 * Brush is the base type for brushes and raises PropertyChanged. GradientColorBrush owns a
 * collection of gradient stops, and RadialGradientBrush adds centre and origin points.
 * GradientStop holds a colour and an offset and belongs to a gradient brush through the
 * containable interface. The TypeConverter attribute lets brush values given as strings be
 * converted with BrushConverter.
 */
using System;
using System.ComponentModel;
using System.Windows.Markup;
using UIT.Converters;

namespace UIT.Style {
    [TypeConverter(typeof(BrushConverter))]
    public abstract class Brush : INotifyPropertyChanged {
        protected void OnPropertyChanged(String propertyName) {
            if (PropertyChanged != null)
                PropertyChanged(this,new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    [ContentProperty("GradientStops")]
    public class GradientColorBrush : Brush {
        public GradientColorBrush() {
            // The stop collection is created with this brush as its owner. The GradientStops
            // setter can swap it and raises a change notification.
            gradientStops = new DisposableObservableCollection<GradientColorBrush, GradientStop>(this);
        }

        private IDisposableObservableCollection<GradientColorBrush, GradientStop> gradientStops;
        public IDisposableObservableCollection<GradientColorBrush, GradientStop> GradientStops {
            get { return gradientStops; }
            set { gradientStops = value; OnPropertyChanged("GradientStops"); }
        }
    }

    public class RadialGradientBrush : GradientColorBrush {
        public RadialGradientBrush() {
            // Center defaults to (0.5, 0.5), and GradientOrigin starts at the same point. Both
            // setters raise PropertyChanged before any subscriber can exist.
            Center = new _2D.Point(0.5, 0.5);
            GradientOrigin = Center;
        }

        private _2D.Point center;
        public _2D.Point Center {
            get { return center; }
            set { center = value; OnPropertyChanged("Center"); }
        }

        private _2D.Point gradientOrigin;
        public _2D.Point GradientOrigin {
            get { return gradientOrigin; }
            set { gradientOrigin = value; OnPropertyChanged("GradientOrigin"); }
        }
    }

    public class GradientStop : IContainable<GradientColorBrush>, IDisposable {
        private Color _color;
        public Color Color {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>
        /// Offset is unsigned, so it cannot hold a negative value.
        /// </summary>
        private uint _offset;
        public uint Offset {
            get { return _offset; }
            set { _offset = value; }
        }

        #region IContainable<GradientColorBrush> Members
        /// <summary>
        /// An auto-property on the explicit interface, reachable only through
        /// IContainable&lt;GradientColorBrush&gt;.
        /// </summary>
        GradientColorBrush IContainable<GradientColorBrush>.Parent {
            get;
            set;
        }
        #endregion

        #region IDisposable Members
        public void Dispose() {
        }
        #endregion
    }
}
