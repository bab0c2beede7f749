/*
 * TextBox is a drawable, non-container input control whose only own state is Text, which is also
 * its XAML content property. Setting Text stores the value and raises a Text change notification
 * every time, even when the value is unchanged. Type reports ControlType.TextBox so consumers can
 * tell it apart from other controls.
 */
namespace UIT.Controls.Input
{
    using System.Windows.Markup;
	using System.Windows;
	using UIT.Controls;
    using UIT.Markup;
    using UIT.Animations;
	using UIT.Commands;
	using nAcl.UIT;
	using UIT.Controls.Data;
    using DirectControl = UIT.Controls.Control;

    [ContentProperty("Text")]
    public class TextBox : DrawableControl
    {
        #region Variables ***********************************************************************************************************************************************************
        string text;
        #endregion

        #region Properties **********************************************************************************************************************************************************
        public string Text
        {
            get { return text; }
            set { text = value; OnPropertyChanged("Text"); }
        }
        
        public override ControlType Type { get {return ControlType.TextBox;} }

        #endregion

        #region Methods *************************************************************************************************************************************************************
        #endregion

		#region IControl Members ****************************************************************************************************************************************************
		/// <summary>
		/// This reports false, so the text box is not treated as holding child controls.
		/// </summary>
		public override bool IsContainer
		{
			get { return false; }
		}
		#endregion
    }
}
