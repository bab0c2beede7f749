/*
 * Maps control and template types to renderer types and builds a fresh renderer on each request,
 * passing it to an optional initialisation callback. Renderers are registered by type pair and
 * looked up through the generic helpers, the type-based methods, or Finder, whose Visit overloads
 * choose control or template lookup by the argument's static type. Control lookups fall back along
 * base classes, while template lookups need an exact match. The static members load XAML:
 * GetEmptyInstance reads x:Class from a resource stream to create the root object, and Load
 * applies the markup to it through Application.LoadComponent.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Xml;
using UIT.Controls;
using UIT.Controls.Template;

namespace UIT
{
    public class RendererManager
    {
        #region Finder (class)

        /// <summary>
        /// Visitor that stores the renderer found for the visited item; a null item leaves the
        /// matching property null.
        /// </summary>
        public class Finder
        {
            private RendererManager rendererManager;
            private bool initialize;

            public Finder(RendererManager rendererManager, bool initialize)
            {
                this.rendererManager = rendererManager;
                this.initialize = initialize;
            }

            public void Visit(IControl visitable)
            {
                if (visitable == null) return;
                ControlRenderer = rendererManager.GetControlRenderer(visitable.GetType(), initialize);
              
            }

            public void Visit(ITemplate visitable)
            {
                if (visitable == null) return;
                TemplateRenderer = rendererManager.GetTemplateRenderer(visitable.GetType(), initialize);
            }

            public IControlRenderer ControlRenderer {get;private set;}
            public ITemplateRenderer TemplateRenderer { get; private set; }

        }

        #endregion

        private Action<IControlRenderer> initializeControl;
        private Action<ITemplateRenderer> initializeTemplate;

        /// <summary>
        /// The same callback serves both renderer kinds.
        /// </summary>
        public RendererManager(Action<IRenderer> initialize) :
            this((Action<IControlRenderer>)initialize,(Action<ITemplateRenderer>)initialize)
        {

        }

        public static RenderingMode Mode {get; set; }

        /// <summary>
        /// Template lookups through this manager then skip initialisation.
        /// </summary>
        public RendererManager(Action<IControlRenderer> initialize) :
            this(initialize,null)
        {

        }

        public RendererManager(Action<ITemplateRenderer> initialize) :
            this(null, initialize)
        {

        }

        /// <summary>
        /// A single map holds both control and template types; registering a type again replaces
        /// its renderer.
        /// </summary>
        private Dictionary<Type,Type> renderers = new Dictionary<Type, Type>();

        public RendererManager(Action<IControlRenderer> initializeControl,
                               Action<ITemplateRenderer> initializeTemplate)
        {
            this.initializeControl = initializeControl;
            this.initializeTemplate = initializeTemplate;
        }

        public void RegisterControlRenderer<T, U>()
            where T : IControlRenderer<U>,new()
            where U : UIT.Controls.IControl
        {
            renderers[typeof(U)] = typeof(T);
        }

        public void RegisterTemplateRenderer<T, U>()
            where T : ITemplateRenderer<U>, new()
            where U : UIT.Controls.Template.ITemplate
        {
            renderers[typeof(U)] = typeof(T);
        }

        /// <summary>
        /// Chooses the renderer from the item's runtime type and returns null for a null item.
        /// </summary>
        public IControlRenderer GetRenderer(IControl item,bool initialize = true)
        {
            var finder = new Finder(this, initialize);
            finder.Visit(item);
            return finder.ControlRenderer;
        }

        public ITemplateRenderer GetRenderer(ITemplate item, bool initialize = true)
        {
            var finder = new Finder(this, initialize);
            finder.Visit(item);

            return finder.TemplateRenderer;
        }

        /// <summary>
        /// A null item falls back to the static type T; otherwise the runtime type is used, so a
        /// subclass instance gets its own registered renderer.
        /// </summary>
        public IControlRenderer<T> GetControlRenderer<T>(T item, bool initialize = true)
            where T : IControl
        {
            if(item == null)
                return GetControlRenderer<T>(initialize);

            return (IControlRenderer<T>)GetControlRenderer(item.GetType(),initialize);
        }

        public ITemplateRenderer<T> GetTemplateRenderer<T>(T item, bool initialize = true)
            where T : ITemplate
        {
            if (item == null)
                return GetTemplateRenderer<T>(initialize);

            return (ITemplateRenderer<T>)GetTemplateRenderer(item.GetType(),initialize);
        }
        /// <summary>
        /// Looks up by T alone, so a renderer registered for a base class is still reached through
        /// the control fallback.
        /// </summary>
        public IControlRenderer<T> GetControlRenderer<T>(bool initialize = true)
            where T : IControl
        {
            return (IControlRenderer<T>)GetControlRenderer(typeof(T), initialize);
        }
        public ITemplateRenderer<T> GetTemplateRenderer<T>(bool initialize = true)
            where T : ITemplate
        {
            return (ITemplateRenderer<T>)GetTemplateRenderer(typeof(T), initialize);
        }

        /// <summary>
        /// Unregistered control types walk up base classes; once the base is object, or there is
        /// none (an interface), an UnkownControlRenderer is used and still initialised.
        /// </summary>
        public IControlRenderer GetControlRenderer(Type type,bool initialize = true)
        {
            Type rendererType;
            IControlRenderer retVal;

             if(!renderers.TryGetValue(type,out rendererType))
             {
                // For example, with a renderer registered only for Control, asking for
                // ItemsControl recurses once to Control and returns that renderer; the recursive
                // call does the initialisation itself.
                if(type.BaseType != null && type.BaseType != typeof(object))
                    return GetControlRenderer(type.BaseType, initialize);

                 retVal = new UnkownControlRenderer();
             }
             else   
                retVal = (IControlRenderer)Activator.CreateInstance(renderers[type]);

            // Each call creates a new renderer, built with the parameterless constructor that the
            // new() constraint on registration requires. It is initialised only when
            // initialisation is asked for and a callback exists.
            if(initialize && initializeControl != null)
                initializeControl(retVal);

            return retVal;
        }

        public ITemplateRenderer GetTemplateRenderer(Type type, bool initialize = true)
        {
            Type rendererType;
            // Template types get no base-class fallback, so an unregistered type throws.
            if (!renderers.TryGetValue(type, out rendererType))
                throw new KeyNotFoundException("The renderer for this type '" + type.FullName +"' could not be found");

            var retVal = (ITemplateRenderer)Activator.CreateInstance(renderers[type]);
            if(initialize && initializeTemplate != null)
                initializeTemplate(retVal);

            return retVal;
        }

        public static event Action<List<Assembly>> ReferencesNeeded;

        public static T CreateInstance<T>(Uri uri)
        {
            // Builds the object named by the markup's x:Class, then loads the same markup into it.
            return Load<T>(GetEmptyInstance<T>(uri), uri);
        }

        public static T Load<T>(T instance, string path)
        {
            return Load<T>(instance, new Uri(path, UriKind.Relative));
        }

        public static T Load<T>(T instance,Uri uri)
        {
            System.Windows.Application.LoadComponent(instance, uri);
  
            return instance;
        }

        public static Type GetType(string typeName)
        {
            // Without a TypeNeeded handler, an unresolvable name throws instead of returning null.
            var retVal = Type.GetType(typeName, TypeNeeded == null);
            if(retVal == null)
            {
                // ReferencesNeeded is raised only while the shared reference list is empty, so
                // handlers can fill it once.
                if (references.Count == 0 && ReferencesNeeded != null)
                    ReferencesNeeded(references);
            }

            // When a TypeNeeded handler exists, its answer is returned even if Type.GetType
            // already found the type.
            return TypeNeeded == null ? retVal : TypeNeeded(typeName);
        }

        public static event Func<string,Type> TypeNeeded;


        static List<Assembly> references = new List<Assembly>();

        private static T GetEmptyInstance<T>(Uri uri)
        {
            using (var reader = XmlReader.Create(Application.GetResourceStream(uri)))
            {
                var finished = false;
                // Each element's attributes are read in turn; finished makes the loop skip Read once
                // when the inner loop has already moved onto the next node.
                while (finished || reader.Read())
                {
                    finished = false;
                    if(reader.NodeType == XmlNodeType.Element && reader.AttributeCount > 0)
                    {
                        // Each element that has attributes is scanned for the Class attribute in
                        // the XAML namespace.
                        reader.MoveToFirstAttribute();
                        do
                        {
                            if (reader.NodeType == XmlNodeType.Attribute &&
                                reader.NamespaceURI == "http://schemas.microsoft.com/winfx/2006/xaml" &&
                                reader.LocalName == "Class")
                            {
                                // The first x:Class found in document order names the type, which
                                // is resolved through GetType and created with its parameterless
                                // constructor.
                                return (T)Activator.CreateInstance(GetType(reader.Value));
                            }
                            if(reader.NodeType != XmlNodeType.Attribute)
                            {
                                finished = true;
                                break;
                            }
                        } while (reader.MoveToNextAttribute());
                    }
                }

              // Markup without any x:Class yields null for reference types.
              return default(T);
            }
        }
    }
}
