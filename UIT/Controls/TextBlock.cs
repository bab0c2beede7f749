namespace UIT.Controls
{
    using System.Windows.Markup;

    /// <summary>
    /// Read-only text; markup content placed inside a TextBlock becomes its Text.
    /// </summary>
    [ContentProperty("Text")]
    public class TextBlock : DrawableControl
    {
        string text;

        public string Text
        {
            get { return text; }
            set { text = value; OnPropertyChanged("Text"); }
        }

        public override ControlType Type { get { return ControlType.TextBlock; } }

        public override bool IsContainer
        {
            get { return false; }
        }
    }
}
