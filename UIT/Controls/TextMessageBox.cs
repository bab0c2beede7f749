/*
 * TextMessageBox is a message box carrying text, a message type and an open flag. MessageType and
 * IsOpen raise change notifications on each set. Text is a plain auto-property and raises none.
 */
namespace UIT.Controls
{
    using UIT.Controls;

    public class TextMessageBox : MessageBox
    {
        #region Variables ***********************************************************************************************************************************************************
        private MessageType messageType;
        private bool isOpen;
        #endregion

        #region Properties **********************************************************************************************************************************************************
        public string Text { get; set; }

        public MessageType MessageType
        {
            get { return messageType; }
            set { messageType = value; OnPropertyChanged("MessageType"); }
        }

        public bool IsOpen
        {
            get { return isOpen; }
            set { isOpen = value; OnPropertyChanged("IsOpen"); }
        }
        #endregion
    }
}
