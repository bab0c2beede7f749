using System;
using System.Collections.Generic;
using System.ComponentModel;
using UIT.Controls.Containers;
using IContainer = UIT.Controls.Containers.IContainer;
using UIT.Events;
using UIT.Events.Keyboard;
using UIT.VisualStates;
using nAcl.UIT;

namespace UIT.Controls {

    /// <summary>
    /// Enumerator that defines all control types
    /// </summary>
    public enum ControlType {
        /// <summary>
        /// Specific control type
        /// </summary>
        Specific = -1,
        /// <summary>
        /// Button control type
        /// </summary>
        Button = 0,
        /// <summary>
        /// Textbox control type
        /// </summary>
        TextBox = 1,
        /// <summary>
        /// Container control type
        /// </summary>
        Container = 2,

        /// <summary>
        /// Master detail control type
        /// </summary>
        MasterDetail = 3,

        /// <summary>
        /// List control type
        /// </summary>
        List = 4,

        /// <summary>
        /// Templating control type
        /// </summary>
        Template = 5,

        /// <summary>
        /// Table control type
        /// </summary>
        Table = 6,

        /// <summary>
        /// Table row control type
        /// </summary>
        TableRow = 7,

        /// <summary>
        /// Details control type
        /// </summary>
        Detail = 8,

        /// <summary>
        /// Message control type
        /// </summary>
        MessageBox = 9,

        /// <summary>
        /// Text block control type
        /// </summary>
        TextBlock = 10,

        /// <summary>
        /// Master control type
        /// </summary>
        Master = 11,
       
        /// <summary>
        /// Border control type
        /// </summary>
        Border = 12,

        /// <summary>
        /// Notification control type
        /// </summary>
        NotificationContainer = 13,

        /// <summary>
        /// Table cell
        /// </summary>
        TableCell = 14,

        /// <summary>
        /// ScrollViewer container
        /// </summary>
        ScrollViewer = 15
    }

    /// <summary>
    /// Interface that defines the basic methods and properties for all controls.
    /// </summary>
    public interface IControl
        : IContainable<IContainer>,IContainer<IControl, VisualState>, IDataContext,
        ISupportInitializeNotification, IDisposable, ISupportLifeCycle, IAclDependent, IBindingContainer {
        #region PROPERTIES

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id of the control.</value>
        String Id { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is a container.
        /// </summary>
        /// <value><c>true</c> if this instance is container, otherwise, <c>false</c>.</value>
        bool IsContainer { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is drawable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is drawable, otherwise, <c>false</c>.
        /// </value>
        bool IsDrawable { get; }

         /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        bool IsEnabled { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>        
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        ControlType Type { get; }

        /// <summary>
        /// Gets the style key.
        /// </summary>
        /// <value>The style key.</value>
        String StyleKey { get; set; }

        /// <summary>
        /// Gets or sets the tab index.
        /// </summary>
        /// <value>The tab index.</value>
        Nullable<int> TabIndex { get; set; }
       
        /// <summary>
        /// Gets or sets the metadata.
        /// </summary>
        /// <value>The meta data.</value>
        object Metadata { get; set; }

        /// <summary>
        /// Gets the events associated with this control.
        /// </summary>
        /// <value>The events.</value>
        Events.Events Events { get; }

        /// <summary>
        /// Gets the key command bindings associated with this control.
        /// </summary>
        /// <value>The key command bindings.</value>
        List<KeyCommandBinding> KeyCommandBindings { get; }

        /// <summary>
        /// Gets the visual states.
        /// </summary>
        /// <value>The visual states.</value>
        IDisposableObservableCollection<IControl, VisualState> VisualStates { get; }

        /// <summary>
        /// Gets the context of this control.
        /// </summary>
        /// <value>The context.</value>
        IUitContext Context { get; }
        #endregion        
    }
}
