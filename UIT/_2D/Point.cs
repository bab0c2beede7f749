namespace UIT._2D {
    /// <summary>
    /// A point in two dimensions.
    /// </summary>
    public struct Point {
        public Point(double x, double y) : this() {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
