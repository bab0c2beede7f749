/*
 * DataTemplateInstance wraps one control produced from a template together with the data object it
 * was built for. The constructor fixes the data context through UpdateDataContext, because the
 * public DataContext setter ignores assignments. It then places the child in a
 * SingleControlCollection. Setting the IContainable parent moves the instance from the old
 * parent's Children to the new one's, and the generic IContainable parent forwards to that same
 * logic.
 */
namespace UIT.Controls.Template
{
    using UIT.Commands;
    using UIT.Controls.Containers;
    using UIT.Controls.Data;
    using UIT.VisualStates;
	using System;
	using UIT.Style;
	using System.Windows;
	using System.Collections.Generic;
	using UIT.Controls.Data.Parameters;
	using System.Xml.Serialization;
	using System.Windows.Markup;
	using Sl.Xaml;
    using System.Linq.Expressions;
	using nAcl.UIT;



    public class DataTemplateInstance : Control , IContainer , IContainable , IContainable<IContainer> , IControl
    {
        #region Variables ***********************************************************************************************************************************************************
		SingleControlCollection children;
        #endregion

        #region Constructors ********************************************************************************************************************************************************
        public DataTemplateInstance(object dataContext, IControl child)
            : base()
        {
            // This runs before the collection exists. UpdateDataContext touches only the base data
            // context, so it needs nothing else initialized.
            UpdateDataContext(dataContext);
            children = new SingleControlCollection(this);
            Child = child;
        }
        #endregion

        #region Properties **********************************************************************************************************************************************************
        public override object DataContext
        {
            get
            {
                return base.DataContext;
            }
            // Assignments are discarded, so outside code cannot replace the context.
            // UpdateDataContext is the only way to change it.
            set
            {
            }
        }

        public void UpdateDataContext(object dataContext)
        {
            // This writes straight to the base property, going around the overridden setter that
            // drops values.
            base.DataContext = dataContext;
        }
        #endregion

        #region IContainable Members ************************************************************************************************************************************************
        /// <summary>
        /// Casting to the non-generic interface lets both Parent views share one implementation.
        /// </summary>
        IContainer IContainable<IContainer>.Parent
        {
            get { return ((IContainable)this).Parent; }
            set { ((IContainable)this).Parent = value; }
        }

        /// <summary>
        /// The getter returns the inherited Parent, while the setter writes the parent field and
        /// keeps both containers in step. For example, moving from container A to B removes this
        /// instance from A.Children, adds it to B.Children, then raises a Parent notification.
        /// Setting null only detaches.
        /// </summary>
        IContainer IContainable.Parent
        {
            get
            {
                return Parent;
            }
            set
            {
                if (parent != null) parent.Children.Remove(this);
                parent = value;
                if (parent != null) parent.Children.Add(this);
                OnPropertyChanged("Parent");
            }
        }
	    #endregion
		#region Constructor/Destructor **********************************************************************************************************************************************
        /// <summary>
        /// This builds an instance with a null data context around the given control.
        /// </summary>
        public DataTemplateInstance(IControl control)
            : this(null, control)
        { 
        }
		#endregion
		#region Methods *************************************************************************************************************************************************************	
		public IControl Child
		{
			get{ return children.Child;}
			// Setting Child adds the value to the collection and raises a Child notification.
			set{children.Add(value);OnPropertyChanged("Child");}
		}
		#endregion
		#region IControl Members ****************************************************************************************************************************************************
		/// <summary>
		/// This reports false even though the class implements IContainer and holds a child.
		/// </summary>
		public override bool IsContainer
		{
			get { return false; }
		}
		
		public override ControlType Type { get { return ControlType.Template; } }
		
		#endregion
		#region  IContainer Members *************************************************************************************************************************************************
		/// <summary>
		/// Children is implemented explicitly, so it is reachable only through the IContainer
		/// interface and not on the class itself.
		/// </summary>
		IDisposableObservableCollection<IContainer, IControl> IContainer<IContainer, IControl>.Children
		{
			get { return children; }
		}
		#endregion
    }
}
