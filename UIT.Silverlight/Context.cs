/*
 * Supplies the Silverlight context for UIT: access checks, resource streams and the running UIT
 * application. IsAllowed sends the resource, verb and current roles to NAcl. The roles come from
 * RolesNeeded handlers, which fill a list that the security context hands them.
 */
using System;
using System.IO;
using UIT.VisualStates;

namespace UIT.Silverlight
{
    public class Context : UIT.IUitContext
    {
		/// <summary>
		/// Handlers add role names to the list they are given; it is raised from
		/// SecurityContext.Roles.
		/// </summary>
		public event Action<System.Collections.Generic.List<string>> RolesNeeded;
		
		public string Mode {
			get { return "WPF"; }
		}
		
		public UIT.ISecurityContext Security {
			// A new security context is built on each read, so roles are cached only within that
			// object and each IsAllowed call raises RolesNeeded again.
			get { return new SecurityContext(this); }
		}
		
		class SecurityContext : UIT.ISecurityContext
		{
			System.Collections.Generic.List<string> roles;
			Context context;
			public SecurityContext (Context context)
			{
				this.context = context;
			}

			public System.Security.Principal.IPrincipal User {
				get { return System.Threading.Thread.CurrentPrincipal; }
			}

			/// <summary>
			/// Roles are requested once per security context by raising RolesNeeded with an empty
			/// list for handlers to fill. With no handler there are no roles.
			/// </summary>
			public string[] Roles {
				get { 
					if(roles == null && context != null && context.RolesNeeded != null) {
						roles = new System.Collections.Generic.List<string>();
						context.RolesNeeded(roles);
					}
					return roles == null ? new string[0] : roles.ToArray(); 
				}
			}
		}
		
		public bool IsAllowed (string resource, string verb)
		{
			return NAcl.AclManager.IsAllowed(resource, verb, Security.Roles);
		}
		
		
        public System.IO.Stream GetStream(System.Uri uri)
        {
            return System.Windows.Application.GetResourceStream(uri).Stream;
        }	

        public UIT.Application Application
        {
            // Throws InvalidCastException when the current application is not this assembly's
            // Application.
            get { return ((Application)System.Windows.Application.Current).application; }
        }

        public Uri ResolveUrl(Uri uri)
        {
            return uri;
        }

        public UIT.Animations.IStoryBoardManager Storyboard
        {
            get { throw new NotImplementedException(); }
        }

        public IVisualStateManager VisualState
        {
            get { throw new NotImplementedException(); }
        }
    }
}
