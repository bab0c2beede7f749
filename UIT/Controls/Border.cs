/*
 * Border is a drawable container whose single child lives in a SingleControlCollection that is
 * built with the border passed in. Child reads from and writes to that collection, and Children
 * exposes the same object through the IContainer interface, so both views see the same contents.
 * BorderBrush and BorderThickness are plain stored values that raise no change notification.
 */
namespace UIT.Controls
{
    using System.Windows.Markup;
	using UIT.Controls.Containers;
    using UIT.Style;
    using DirectControl = UIT.Controls.Control;

    [ContentProperty("Child")]
    public class Border : DrawableControl, IContainer
    {
        #region Variables ***********************************************************************************************************************************************************
		SingleControlCollection children;
        #endregion

        #region Constructors ********************************************************************************************************************************************************
        public Border()
        {
			// The collection is created in the constructor, so Child and Children never meet a
			// null field. The border itself is handed to it.
			children = new SingleControlCollection(this);
        }
        #endregion

        #region Properties **********************************************************************************************************************************************************
        public Brush BorderBrush { get; set; }

        public Thickness BorderThickness { get; set; }

        public IControl Child
		{
			get{ return children.Child;}
			// Setting Child adds the value to the collection instead of assigning a field, then
			// raises a Child change notification.
			set{children.Add(value);OnPropertyChanged("Child");}
		}
		#endregion

		#region IControl Members ****************************************************************************************************************************************************
		/// <summary>
		/// This reports true, so callers treat the border as a holder of other controls.
		/// </summary>
		public override bool IsContainer
		{
			get { return true; }
		}

        public override ControlType Type { get {return ControlType.Border;} }

		#endregion

		#region  IContainer Members *************************************************************************************************************************************************
		public IDisposableObservableCollection<IContainer, IControl> Children
		{
			get { return children; }
		}

		#endregion

        #region Methods *************************************************************************************************************************************************************
        #endregion

    }
}
