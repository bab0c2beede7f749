/*
 * Holds a data provider's parameters in a disposable observable collection whose parent is that
 * provider.
 */
namespace UIT
{
    public class ParameterCollection : DisposableObservableCollection<Controls.Data.IDataProvider, Controls.Data.Parameters.IParameter>
    {
        public ParameterCollection(Controls.Data.IDataProvider parent) : base(parent) { }
    }
}
