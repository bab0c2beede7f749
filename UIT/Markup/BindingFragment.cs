/*
 * Reads and writes one named member on any object through compiled C# dynamic binder calls, and
 * can relay the object's change notices as a Value change. GetValue and SetValue each compile
 * their delegate on first use and keep it until Member is set or the fragment is disposed.
 * SetValue raises a flag so the object's own change notice for that write is not relayed back.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.CSharp.RuntimeBinder;
namespace UIT.Markup
{
    public class BindingFragment : INotifyPropertyChanged, IDisposable
    {
        Delegate getter, setter;
        string member;
        private bool doNotNotifyChange;
        private bool registerToPropertyChange;

        public BindingFragment(bool registerToPropertyChange)
        {
            this.registerToPropertyChange = registerToPropertyChange;
        }

        public string Member
        {
            get
            {
                return member;
            }
            set
            {
                member = value;
                // Clearing both delegates makes the next get or set recompile for the new member
                // name.
                getter = null;
                setter = null;
                OnPropertyChanged("Member");
            }
        }

        public object GetValue(object target)
        {
            if(target == null) return null;
            if(getter == null)
            {
                Expression expression;
                // The lambda parameter takes the runtime type of the first target passed, and
                // later calls reuse that delegate.
                var p = Expression.Parameter(target.GetType(), "context");
                // An empty Member binds to the target itself, so GetValue returns the object
                // passed in.
                if(String.IsNullOrEmpty(Member)) expression = p;
                else expression = Expression.Dynamic(Binder.GetMember(CSharpBinderFlags.None, Member, typeof(Binding), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }), typeof(object), p);
                
                // Subscription happens only while the getter is being built, so only the target of
                // that call is watched.
                if(registerToPropertyChange)
                {
                    INotifyPropertyChanged npc = target as INotifyPropertyChanged;
                    if(npc != null)
                    {
                        // A target already subscribed by an earlier getter is subscribed once.
                        npc.PropertyChanged -= notifyTarget_PropertyChanged;
                        npc.PropertyChanged += notifyTarget_PropertyChanged;
                    }
                }
                getter = Expression.Lambda(expression, p).Compile();
            }
            return getter.DynamicInvoke(target);
        }

        public void SetValue(object target, object value)
        {
            if(target == null || String.IsNullOrEmpty(Member)) return;
            if(setter == null)
            {
                Expression expression;
                var p = Expression.Parameter(target.GetType(), "context");
                var v = Expression.Parameter(typeof(object), "value");
                // The assignment is bound dynamically, so a member name that does not exist fails
                // only when the setter is invoked.
                expression = Expression.Dynamic(Binder.SetMember(CSharpBinderFlags.InvokeSpecialName, Member, typeof(Binding), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.Constant, "value") }), typeof(object), p, v);
                setter = Expression.Lambda(expression, p, v).Compile();
            }
            doNotNotifyChange = true;
            try
            {
                setter.DynamicInvoke(target, value);
            }
            catch(Exception ex)
            {
                // DynamicInvoke wraps errors in an outer exception. Binder errors, such as a
                // missing member, are rethrown unwrapped; all others are written to the console
                // and dropped.
                if(ex.InnerException is RuntimeBinderException) throw ex.InnerException;
                Console.WriteLine(ex);
            }
            finally
            {
                // Also reset when a binder error is rethrown.
                doNotNotifyChange = false;
            }
        }

        private void notifyTarget_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays only changes to the bound member, and not those caused by this fragment's own
            // SetValue. The flag also stops a Value handler that changes the member again from
            // looping.
            if(!doNotNotifyChange && e.PropertyName == Member)
            {
                doNotNotifyChange = true;
                OnPropertyChanged("Value");
                doNotNotifyChange = false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName) { if(PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }

        /// <summary>
        /// Pass the same object given to GetValue so its change handler is removed.
        /// </summary>
        public void Dispose(object target)
        {
            Dispose();
            INotifyPropertyChanged npc = target as INotifyPropertyChanged;
            if(npc != null) npc.PropertyChanged -= notifyTarget_PropertyChanged;
        }

        public void Dispose()
        {
            PropertyChanged = null;
            getter = null;
            setter = null;
        }
    }
}
