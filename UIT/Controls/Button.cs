/*
 * Button is a drawable control with text content, a Click event and the command data required by
 * ICommander. Text is the XAML content property, and setting it raises a Text change notification.
 * IsDefault, Command and Argument are plain stored values. Click fires only when RaiseClick is
 * called.
 */
namespace UIT.Controls
{
	using System;
    using UIT.Controls;
    using System.Windows.Markup;
    using UIT.Markup;
    using UIT.Animations;
	using UIT.Controls.Data;
	using UIT.Commands;

    [ContentProperty("Text")]
    public class Button : DrawableControl,ICommander
    {
        #region Variables ***********************************************************************************************************************************************************
        string text;
        #endregion

        #region Events **************************************************************************************************************************************************************
        public event EventHandler Click;
        #endregion

        #region Properties **********************************************************************************************************************************************************
        public string Text
        {
            get { return text; }
            // The notification fires on every set, even when the new text equals the old one.
            set { text = value; OnPropertyChanged("Text"); }
        }

        public bool IsDefault { get; set; }
        #endregion

        #region Methods *************************************************************************************************************************************************************
        public void RaiseClick()
        {
			// With no subscribers the call does nothing. Otherwise each handler gets the button as
			// sender and empty event args.
			if (Click != null) Click(this, EventArgs.Empty);
        }
        #endregion

		#region IControl Members ****************************************************************************************************************************************************
		public override bool IsContainer
		{
			get { return false; }
		}

		public override ControlType Type
		{
			get { return ControlType.Button; }
		}

		#endregion
		#region ICommander Members **************************************************************************************************************************************************
		/// <summary>
		/// Command is a name string and Argument an arbitrary payload. This class stores both
		/// without acting on either.
		/// </summary>
		public string Command { get; set; }
		public object Argument { get; set; }
		#endregion
	}
}
