/*
 * Lists the two orientation values, Horizontal and Vertical, for a stack panel.
 */
namespace UIT.Controls.Containers {
    public enum StackPanelOrientation {
        Horizontal,
        Vertical
    }
}
