using UIT.Controls;
using UIT.Controls.Containers;

namespace UIT {
    /// <summary>
    /// Implementation of a disposable observable collection that is child of another
    /// disposable observable collection of of a different type
    /// </summary>
    /// <typeparam name="TParent">Parent class type that can be a collection of other children</typeparam>
    /// <typeparam name="TChild">Child type of this ObservableCollection</typeparam>
    public class ControlCollectionWrapper<TParent,TChild> 
        : DisposableObservableCollectionWrapper<IContainer, IControl, TParent, TChild>
        where TParent : IContainer
        where TChild : IControl, IContainable<TParent> {
        /// <summary>
        /// The public view is fixed to IContainer and IControl, so children of any specific
        /// container can be handled as plain controls.
        /// </summary>
        public ControlCollectionWrapper(IDisposableObservableCollection<TParent, TChild> innerList) 
            :base(innerList){

        }
    }
}
