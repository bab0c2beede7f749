using System;

namespace UIT.Controls.Containers {
    /// <summary>
    /// Interface for all control containers
    /// </summary>
    /// <typeparam name="TParent">Typename that represents the parent container</typeparam>
    /// <typeparam name="TChild">Typename that represents the children of the parent container</typeparam>
    public interface IContainer<TParent,TChild> where TChild : IContainable<TParent>, IDisposable {
        #region PROPERTIES
        /// <summary>
        /// Gets the children collection.
        /// </summary>
        /// <value>The children collection.</value>
        IDisposableObservableCollection<TParent, TChild> Children { get; }
        #endregion
    }
}

namespace UIT.Controls.Containers {
    /// <summary>
    /// A container of controls, whose DataContext its children take.
    /// </summary>
    public interface IContainer : IContainer<IContainer, IControl>, IDataContext {
    }

    /// <summary>
    /// A container of controls that an items panel template can give.
    /// </summary>
    public interface IControlContainer : IContainer {
    }
}
