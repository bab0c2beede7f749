/*
 * Exposes any enumerable as a read-only data provider. Enumeration passes straight through, while
 * Select, Update, Insert and Delete all throw NotImplementedException. Content written in markup
 * fills Collection, which casts the stored enumerable to IList. A null enumerable enumerates as
 * empty through EmptyEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

namespace UIT.Controls.Data {
    [ContentProperty("Collection")]
    public class EnumerableDataProvider : IDataProvider {

        private IEnumerable enumerable;

        public EnumerableDataProvider(IEnumerable enumerable) {
            // Only this constructor sets the Can* flags itself. The others leave the
            // auto-properties at their default, which is also false.
            Enumerable = enumerable;

            CanInsert = false;
            CanUpdate = false;
            CanDelete = false;
        }

        public EnumerableDataProvider(ICollection<object> enumerable) {
            Enumerable = enumerable;
        }

        public EnumerableDataProvider() {
            // Starts with an empty List<object>, so Collection can be read as an IList at once and
            // items can be added from markup.
            Enumerable = new System.Collections.Generic.List<object>();
        }

        public IList Collection {
            // A direct cast: null stays null, and an enumerable that is not an IList throws
            // InvalidCastException.
            get { return (IList)Enumerable; }
            set { Enumerable = value; }
        }

        public IEnumerable Enumerable {
            get { return enumerable; }
            set { enumerable = value; }
        }

        public IEnumerator GetEnumerator() {
            // A null source yields an enumerator whose first MoveNext is already false, so callers
            // need no null check.
            if (Enumerable == null) return new EmptyEnumerator(); else return Enumerable.GetEnumerator();
        }

        public string Id {
            get;
            set;
        }

        public void Dispose() {

        }

        public bool CanSelect {
            get { return true; }
        }

        public bool CanInsert {
            get;
            private set;
        }

        public bool CanDelete {
            get;
            private set;
        }

        public bool CanUpdate {
            get;
            private set;
        }

        public IEnumerable Select() {
            //no selection for enumerable data provider.
            throw new NotImplementedException();
        }

        public void Update() {
            //no update for enumerable data provider.
            throw new NotImplementedException();
        }

        public void Insert() {
            //no insert for enumerable data provider.
            throw new NotImplementedException();
        }

        public void Delete() {
            //no delete for enumerable data provider.
            throw new NotImplementedException();
        }

        [System.Xml.Serialization.XmlIgnore]
        public IControl Parent {
            get;
            set;
        }
    }

    /// <summary>
    /// Enumerator over nothing: MoveNext always returns false, Current is always null, and Reset
    /// does nothing.
    /// </summary>
    internal class EmptyEnumerator : IEnumerator {

        #region IEnumerator Members

        public object Current {
            get { return null; }
        }

        public bool MoveNext() {
            return false;
        }

        public void Reset() {
            
        }

        #endregion
    }
}
