/*
 * Calls methods of a named type through reflection to select, insert, update and delete data.
 * TypeName, the method names and the parameter collections are set first. Each operation first
 * checks that its method name is set. It then asks CompiledObjectProvider.Find, which resolves the
 * type, constructor and methods and stores these lookups in a static dictionary. Find creates a
 * new target object, raising ObjectCreating and ObjectCreated, and invokes the bound method with
 * arguments built from the matching ParameterCollection. Enumerating the provider runs Select, and
 * errors from argument building or the called method come back wrapped in a new Exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UIT.Controls.Data.Parameters;
using System.IO.IsolatedStorage;
using UIT.Utils;
using System.Collections;
using UIT.Controls;

namespace UIT.Controls.Data {
    /// <summary>
    /// No target object is kept here: each public operation builds a fresh CompiledObjectProvider
    /// and drops it when the call returns.
    /// </summary>
    public class ObjectDataProvider : IParametersDataProvider
    {

        /// <summary>
        /// XmlIgnore keeps the parent control reference out of XmlSerializer output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IControl Parent { get; set; }

        private string typeName;
        private string selectMethod;
        private string selectCountMethod;
        private string insertMethod;
        private string updateMethod;
        private string deleteMethod;

        private ParameterCollection constructorParameters;
        private ParameterCollection selectParameters;
        private ParameterCollection insertParameters;
        private ParameterCollection updateParameters;
        private ParameterCollection deleteParameters;

        /// <summary>
        /// Raised before each operation's object is created. A handler can set Cancel to skip the
        /// operation, or set Instance to supply the object itself so that no constructor runs.
        /// </summary>
        public event EventHandler<InstanceEventArgs> ObjectCreating;

        /// <summary>
        /// Occurs after the constructor was called, but before we attemp to call any operations
        /// </summary>
        public event EventHandler<InstanceEventArgs> ObjectCreated;

        public string Id { get; set; }


        /// <summary>
        /// Resolved with Type.GetType, so a type outside the calling assembly and the core library
        /// needs an assembly-qualified name.
        /// </summary>
        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }

        /// <summary>
        /// Its return value is cast to IEnumerable and becomes the result of Select and of
        /// enumeration.
        /// </summary>
        public string SelectMethod
        {
            get { return selectMethod; }
            set { selectMethod = value; }
        }



        /// <summary>
        /// Resolved against the SelectParameters names, the same as SelectMethod.
        /// </summary>
        public string SelectCountMethod
        {
            get { return selectCountMethod; }
            set { selectCountMethod = value; }
        }

        /// <summary>
        /// Insert, update and delete methods are called only for their effect; any value they
        /// return is dropped.
        /// </summary>
        public string InsertMethod
        {
            get { return insertMethod; }
            set { insertMethod = value; }
        }

        public string UpdateMethod
        {
            get { return updateMethod; }
            set { updateMethod = value; }
        }

        public string DeleteMethod
        {
            get { return deleteMethod; }
            set { deleteMethod = value; }
        }


        /// <summary>
        /// Gets the constructor parameter collection
        /// </summary>
        public ParameterCollection ConstructorParameters
        {
            get { return constructorParameters; }
            private set { constructorParameters = value; }
        }

        /// <summary>
        /// Gets the Select method parameter collection
        /// </summary>
        public ParameterCollection SelectParameters
        {
            get { return selectParameters; }
            private set { selectParameters = value; }
        }

        /// <summary>
        /// Gets the insert method parameter collection
        /// </summary>
        public ParameterCollection InsertParameters
        {
            get { return insertParameters; }
            private set { insertParameters = value; }
        }

        /// <summary>
        /// Gets the update method parameter collection
        /// </summary>
        public ParameterCollection UpdateParameters
        {
            get { return updateParameters; }
            private set { updateParameters = value; }
        }

        /// <summary>
        /// Gets the delete method parameter collection
        /// </summary>
        public ParameterCollection DeleteParameters
        {
            get { return deleteParameters; }
            private set { deleteParameters = value; }
        }
        

        /// <summary>
        /// All five collections are created here and their setters are private, so the properties
        /// cannot be reassigned from outside the class.
        /// </summary>
        public ObjectDataProvider() 
        {
            ConstructorParameters   = new ParameterCollection(this);
            SelectParameters        = new ParameterCollection(this);
            InsertParameters        = new ParameterCollection(this);
            UpdateParameters        = new ParameterCollection(this);
            DeleteParameters        = new ParameterCollection(this);
        }




        #region IEnumerable Members

        /// <summary>
        /// Each enumeration calls Select again, so it creates a new target object and re-runs the
        /// select method. It throws InvalidOperationException when no SelectMethod is set.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return Select().GetEnumerator();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (SelectParameters != null)
                SelectParameters.Dispose();
            
            if (InsertParameters != null)
                InsertParameters.Dispose();
            
            if (UpdateParameters != null)
                UpdateParameters.Dispose();
            
            if (DeleteParameters != null)
                DeleteParameters.Dispose();
        }

        #endregion



        /// <summary>
        /// Only checks that a name is set; whether a fitting method exists is decided later in
        /// Find.
        /// </summary>
        public bool CanSelect { 
            get 
            { 
                return !string.IsNullOrEmpty(SelectMethod);
            } }

        public bool CanInsert { 
            get 
            {
                return !string.IsNullOrEmpty(InsertMethod);
            } }
        
        public bool CanDelete { 
            get 
            {
                return !string.IsNullOrEmpty(DeleteMethod);
            } }

        public bool CanUpdate { 
            get 
            {
                return !string.IsNullOrEmpty(UpdateMethod);
            } }


        /// <summary>
        /// Always throws, wrapping the caught exception as InnerException. When the target method
        /// itself threw, that inner exception is the TargetInvocationException from DynamicInvoke,
        /// whose own InnerException is the method's exception.
        /// </summary>
        private void RaiseError(Exception ex)
        {
            throw new Exception("", ex);
        }

     


        /// <summary>
        /// Notifies any subscribed event handlers of the object being created
        /// </summary>
        /// <returns> the instance</returns>
        internal object GetTypeInstance(ConstructorInfo ctor)
        {            
            // The same args object is read back after the handlers run, so a handler's Cancel or
            // Instance takes effect below.
            InstanceEventArgs args = new InstanceEventArgs();
            
            if (ObjectCreating != null)
                ObjectCreating(this, args);

            // Returning null makes the compiled provider treat the whole operation as cancelled.
            if (args.Cancel) 
                return null;
                        
            // A handler-supplied Instance wins; otherwise the constructor is called with arguments
            // built from ConstructorParameters by name or position.
            return args.Instance ?? ctor.Invoke(CompiledObjectProvider.BuildParameters(ConstructorParameters, ctor));
        }


        /// <summary>
        /// Gets a collection of data
        /// </summary>
        public IEnumerable Select()
        {
            if (!CanSelect)
                throw new InvalidOperationException("You cannot get data since you have not provided a SelectMethod");

            // Find returns a new provider on each call, which creates a new target object and
            // raises both creation events before the select method runs.
            return CompiledObjectProvider.Find(this).Select();
        }

        public void Update()
        {
            if (!CanUpdate)
                throw new InvalidOperationException("You cannot update data since you have not provided an UpdateMethod");

            CompiledObjectProvider.Find(this).Update();
        }

        public void Insert()
        {
            if (!CanInsert)
                throw new InvalidOperationException("You cannot insert data since you have not provided a InsertMethod");

            CompiledObjectProvider.Find(this).Insert();
        }

        public void Delete()
        {
            if (!CanDelete)
                throw new InvalidOperationException("You cannot delete data since you have not provided a DeleteMethod");

            CompiledObjectProvider.Find(this).Delete();
        }
        

        #region CompiledObjectProvider // this is effectively a class that works as a cache -- you only need to get a method info, and make a delegate once, and then reuse it

        /// <summary>
        /// Pairs one target instance with delegates bound to it for a single operation call; only
        /// the reflection lookups are shared between calls, through the static cache.
        /// </summary>
        public class CompiledObjectProvider
        {
            /// <summary>
            /// These stay null when creation was cancelled, because they are built only for an
            /// obtained instance.
            /// </summary>
            Delegate select;
            Delegate insert;
            Delegate update;
            Delegate delete;

            ObjectDataProvider dataProvider;
            /// <summary>
            /// True when no instance was obtained; both Invoke overloads then return without
            /// calling anything.
            /// </summary>
            bool cancelled;

            /// <summary>
            /// Identifies a configuration by type name, constructor parameter names and the four
            /// operation method names.
            /// </summary>
            private class CacheKey
            {
                public CacheKey(ObjectDataProvider dataProvider)
                {
                    TypeName = dataProvider.TypeName;
                    // Example: constructor parameters named id and name give the signature
                    // "(id,name)"; no parameters give "()".
                    ConstructorSignature = '(' + string.Join(",", dataProvider.ConstructorParameters.Select(param => param.Name)) + ')';
                    SelectMethod = dataProvider.SelectMethod;
                    UpdateMethod = dataProvider.UpdateMethod;
                    DeleteMethod = dataProvider.DeleteMethod;
                    InsertMethod = dataProvider.InsertMethod;
                }

                public string TypeName { get; set; }
                public string ConstructorSignature { get; set; }
                public string SelectMethod { get; set; }
                public string UpdateMethod { get; set; }
                public string DeleteMethod { get; set; }
                public string InsertMethod { get; set; }

                public class EqualityComparer : IEqualityComparer<CacheKey>
                {
                    /// <summary>
                    /// Compares all six fields as ordinal strings; two unset (null) names count as
                    /// equal.
                    /// </summary>
                    public bool Equals(CacheKey x, CacheKey y)
                    {
                        return x.TypeName               == y.TypeName 
                            && x.ConstructorSignature   == y.ConstructorSignature
                            && x.SelectMethod           == y.SelectMethod
                            && x.UpdateMethod           == y.UpdateMethod
                            && x.DeleteMethod           == y.DeleteMethod
                            && x.InsertMethod           == y.InsertMethod;
                    }

                    public int GetHashCode(CacheKey obj)
                    {
                        return obj.GetHashCode();
                    }
                }
            }

            /// <summary>
            /// Reflection results for one key. A method member is null when the name is unset or no
            /// public instance method fits.
            /// </summary>
            private class CacheValue
            {
                public Type Type { get; set; }
                public ConstructorInfo Constructor { get; set; }
                public MethodInfo SelectMethod { get; set; }
                public MethodInfo SelectCountMethod { get; set; }
                public MethodInfo UpdateMethod { get; set; }
                public MethodInfo DeleteMethod { get; set; }
                public MethodInfo InsertMethod { get; set; }
            }



            // we cache any lookups for efficiency
            static Dictionary<CacheKey, CacheValue> cache = new Dictionary<CacheKey, CacheValue>(new CacheKey.EqualityComparer());

            /// <summary>
            /// Finds a CompiledDataProvider in cache, or creates one if none is found.
            /// </summary>
            public static CompiledObjectProvider Find(ObjectDataProvider dataProvider)
            {
                // The lock guards the static dictionary shared by all providers. Lookups,
                // reflection, instance creation and both creation events all run while it is held.
                lock (cache)
                {
                    CacheValue cache_dto;

                    // On a hit the stored lookups are reused. On a miss the empty entry is added
                    // first and filled below, still inside the lock, so no other caller sees it
                    // half filled.
                    if (!cache.TryGetValue(new CacheKey(dataProvider), out cache_dto))
                    {
                        cache_dto = new CacheValue();
                        cache.Add(new CacheKey(dataProvider), cache_dto);
                    }
                    else
                    {
                        return new CompiledObjectProvider(dataProvider, cache_dto);
                    }

                    // Each method search uses the names from its own parameter collection, and
                    // SelectCountMethod shares the select names.
                    cache_dto.Type              = Type.GetType(dataProvider.TypeName);
                    cache_dto.Constructor       = FindConstructor(cache_dto.Type, dataProvider.ConstructorParameters.Select(param => param.Name));
                    cache_dto.SelectMethod      = FindMethod(cache_dto.Type, dataProvider.SelectMethod, dataProvider.SelectParameters.Select(param => param.Name));
                    cache_dto.SelectCountMethod = FindMethod(cache_dto.Type, dataProvider.SelectCountMethod, dataProvider.SelectParameters.Select(param => param.Name));
                    cache_dto.UpdateMethod      = FindMethod(cache_dto.Type, dataProvider.UpdateMethod, dataProvider.UpdateParameters.Select(param => param.Name));
                    cache_dto.DeleteMethod      = FindMethod(cache_dto.Type, dataProvider.DeleteMethod, dataProvider.DeleteParameters.Select(param => param.Name));
                    cache_dto.InsertMethod      = FindMethod(cache_dto.Type, dataProvider.InsertMethod, dataProvider.InsertParameters.Select(param => param.Name));

                    return new CompiledObjectProvider(dataProvider, cache_dto);
                }
            }

            /// <summary>
            /// Matches a method name and a signature by comparing the names of the required arguments with the provided parameter names
            /// </summary>
            private static MethodInfo FindMethod(Type type, string methodName, IEnumerable<string> parameterNames)
            {
                // Only public instance methods are searched, so static methods are never found.
                // Among overloads, the fitting one with the most parameters is taken.
                return FindMethod(type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .Where(m => m.Name == methodName), parameterNames) as MethodInfo;
            }

            /// <summary>
            /// Finds the first method with a signature that matches the provided parameter names
            /// </summary>
            private static MethodBase FindMethod(IEnumerable<MethodBase> methods, IEnumerable<string> parameterNames)
            {
                // Example: overloads Load(), Load(id) and Load(id, page) with provided names [id,
                // sort] are tried in the order Load(id, page), Load(id), Load(). The first leaves
                // page unmatched, so Load(id) is chosen. Overloads with equal counts keep their
                // reflection order, since OrderByDescending is stable.
                foreach (MethodBase method in methods.OrderByDescending(m => m.GetParameters().Length))
                {
                    var parameters = method.GetParameters();

                    // A method fits when each of its parameter names appears among the provided
                    // names. Extra provided names are ignored, and a method without parameters
                    // always fits, so longer signatures are tried first.
                    if (!parameters.Select(p => p.Name).Except(parameterNames).Any())
                        return method;
                }

                // Null when nothing fits, including when no method carries the name; Find stores
                // that null in the cache entry.
                return null;
            }

            /// <summary>
            /// Finds the first constructor that matches the signature of the provided parameter names
            /// </summary>
            private static ConstructorInfo FindConstructor(Type type, IEnumerable<string> parameterNames)
            {
                // Constructors go through the same fitting rule, so a public parameterless
                // constructor is the fallback when no longer one fits.
                return FindMethod(type.GetConstructors(BindingFlags.Public | BindingFlags.Instance), parameterNames) as ConstructorInfo;
            }




            /// <summary>
            /// Creates a compiled provider around the dataprovider. Compiles methods to delegates for higher performance
            /// </summary>
            private CompiledObjectProvider(ObjectDataProvider dataProvider, CacheValue cache)
            {
                // The instance is null when ObjectCreating cancels; ObjectCreated is still raised,
                // with a null Instance, and no operation runs.
                object instance = dataProvider.GetTypeInstance(cache.Constructor);
                cancelled = instance == null;

                if (dataProvider.ObjectCreated != null)
                    dataProvider.ObjectCreated(dataProvider, new InstanceEventArgs { Instance = instance });


                // Delegates are bound to this one instance, so all operations of this provider act
                // on the same object; an operation that names no method gets no delegate.
                if (!cancelled)
                {
                    select = cache.SelectMethod?.ToDelegate(instance);
                    insert = cache.InsertMethod?.ToDelegate(instance);
                    update = cache.UpdateMethod?.ToDelegate(instance);
                    delete = cache.DeleteMethod?.ToDelegate(instance);
                }

                // Invoke needs this reference to read the parameter collections and to rethrow
                // through RaiseError.
                this.dataProvider = dataProvider;
            }

            public IEnumerable Select()
            {
                // Null comes back both when creation was cancelled and when the method returned
                // null; either way callers get an empty sequence rather than null.
                IEnumerable collection = Invoke<IEnumerable>(select, dataProvider.SelectParameters);

                if (collection == null) 
                {
                    collection = Enumerable.Empty<object>();
                }

                return collection;
            }


            /// <summary>
            /// The result is cast to T, so a select method whose value is not an IEnumerable fails
            /// with InvalidCastException. That exception is caught and rethrown wrapped like any
            /// other error.
            /// </summary>
            private T Invoke<T>(Delegate operation, ParameterCollection parameterCollection)
            {
                if (cancelled) return default(T);
                try
                {
                    return (T)operation.DynamicInvoke(BuildParameters(parameterCollection, operation.Method));
                }
                catch (Exception ex)
                {
                    dataProvider.RaiseError(ex);
                    // Not reached, since RaiseError always throws; a return is still required
                    // because RaiseError is declared void.
                    return default(T);
                }
            }

            /// <summary>
            /// Used for insert, update and delete, whose return values are dropped.
            /// </summary>
            private void Invoke(Delegate operation, ParameterCollection parameterCollection)
            {
                if (cancelled) return;
                try
                {
                    operation.DynamicInvoke(BuildParameters(parameterCollection, operation.Method));
                }
                catch (Exception ex)
                {
                    dataProvider.RaiseError(ex);
                }
            }

      
            /// <summary>
            /// Produces one argument per parameter of the given method or constructor, in position
            /// order, from the collection. Example of the positional fallback: entries named a and
            /// b, in that order, for (id, name) give id the value of a and name the value of b.
            /// </summary>
            public static object[] BuildParameters(ParameterCollection parameterCollection, MethodBase method)
            {
                var parametersInfo = method.GetParameters();
                // The length follows the method's parameters, not the collection, so extra entries
                // are ignored.
                var parameterValues = new object[parametersInfo.Length];

                for (int i = 0; i < parametersInfo.Length; i++)
                {
                    // A collection entry matches by its name, or else by its index equal to the
                    // parameter position. For a method (id, name) with entries [name, id], each
                    // parameter gets the entry of its own name.
                    parameterValues[parametersInfo[i].Position] = (parameterCollection.Where(param => param.Name == parametersInfo[i].Name).FirstOrDefault() ?? parameterCollection.Where((param, index) => index == parametersInfo[i].Position).FirstOrDefault()).Value;
                    object convertedValue;

                    // TypeUtil.TryConvert decides whether the raw Value fits the parameter and
                    // what converted value is passed. On failure the message names the value, the
                    // parameter and its position.
                    if (!TypeUtil.TryConvert(parameterValues[parametersInfo[i].Position], parametersInfo[i], out convertedValue))
                        throw new InvalidOperationException(string.Format("Could not cast {0} to {1} or could not find a method accepting {0} as {2}th parameter", parameterValues[parametersInfo[i].Position], parametersInfo[i], parametersInfo[i].Position));

                    parameterValues[parametersInfo[i].Position] = convertedValue;
                }

                return parameterValues;
            }



            /// <summary>
            /// Returns true even when creation was cancelled, because Invoke returns quietly;
            /// errors surface only as thrown exceptions.
            /// </summary>
            public bool Insert()
            {
                Invoke(insert, dataProvider.InsertParameters);
                return true;
            }



            /// <summary>
            /// Like Insert, always true; a failure reaches the caller only as the exception from
            /// RaiseError.
            /// </summary>
            public bool Update()
            {
                Invoke(update, dataProvider.UpdateParameters);
                return true;
            }

            /// <summary>
            /// Like Insert, always true; a cancelled creation simply skips the delete method.
            /// </summary>
            public bool Delete()
            {
                Invoke(delete, dataProvider.DeleteParameters);
                return true;
            }
        }

        #endregion

        #region InstanceEventArgs
        /// <summary>
        /// Cancel comes from CancelEventArgs and starts false. Instance is read back after
        /// ObjectCreating and carries the created object in ObjectCreated, where it is null when
        /// creation was cancelled.
        /// </summary>
        public class InstanceEventArgs : System.ComponentModel.CancelEventArgs
        {
            public object Instance { get; set; }
        }
        #endregion

    }

}
