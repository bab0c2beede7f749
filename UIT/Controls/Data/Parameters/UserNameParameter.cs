/*
 * Supplies a parameter whose value is read from the current security user each time it is asked
 * for. Name and Parent are plain stored properties. The ParameterChanged event only keeps its
 * subscribers in a private delegate field. Dispose does nothing.
 */
using System;
using UIT.Controls.Data;

namespace UIT.Controls.Data.Parameters
{
    public class UserNameParameter : IParameter
    {
        #region IParameter Members

        private EventHandler parameterChanged;
        public event EventHandler ParameterChanged
        {
            add
            {
                this.parameterChanged += value;
            }
            remove
            {
                this.parameterChanged -= value;
            }
        }

        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public object Value
        {
            get
            {
                // Nothing is cached here, so every read returns whatever user
                // Context.Current.Security holds at that moment.
                return Context.Current.Security.User;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion

        #region IContainable<IDataProvider> Members

        private IDataProvider parent;
        public IDataProvider Parent
        {
            get { return this.parent; }
            set { this.parent = value; }
        }

        #endregion
    }
}
