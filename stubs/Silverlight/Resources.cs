// Stand-in for the Silverlight runtime (System.Windows.Resources and ResourceDictionary): only the
// members this project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream) { Stream = stream; }
        public Stream Stream { get; private set; }
    }

    /// <summary>
    /// Finds "/Assembly;component/path" in that assembly, and a relative path in the running
    /// application's assembly, among the embedded resources named by their path.
    /// </summary>
    internal static class ResourceLocator
    {
        const string Component = ";component/";

        public static StreamResourceInfo Find(Uri uri)
        {
            string path = uri.OriginalString;
            int i = path.IndexOf(Component, StringComparison.Ordinal);
            Assembly assembly;
            if (path.StartsWith("/") && i > 0)
            {
                assembly = FindAssembly(path.Substring(1, i - 1));
                path = path.Substring(i + Component.Length);
            }
            else
            {
                assembly = Application.Current != null ? Application.Current.GetType().Assembly : Assembly.GetEntryAssembly();
                path = path.TrimStart('/');
            }
            if (assembly == null) return null;
            foreach (string name in assembly.GetManifestResourceNames())
                if (name.Replace('\\', '/') == path) return new StreamResourceInfo(assembly.GetManifestResourceStream(name));
            return null;
        }

        static Assembly FindAssembly(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                if (assembly.GetName().Name == name) return assembly;
            try { return Assembly.Load(name); }
            catch (IOException) { return null; }
        }
    }
}

namespace System.Windows
{
    public class ResourceDictionary
    {
        private readonly Dictionary<object, object> entries = new Dictionary<object, object>();
        private readonly List<ResourceDictionary> mergedDictionaries = new List<ResourceDictionary>();
        private Uri source;

        public IList<ResourceDictionary> MergedDictionaries { get { return mergedDictionaries; } }

        public void Add(object key, object value) { entries[key] = value; }

        /// <summary>Own entries first, then the merged dictionaries; null when none has the key.</summary>
        public object this[object key]
        {
            get
            {
                object value;
                if (entries.TryGetValue(key, out value)) return value;
                foreach (ResourceDictionary merged in mergedDictionaries)
                    if ((value = merged[key]) != null) return value;
                return null;
            }
            set { entries[key] = value; }
        }

        /// <summary>Loads the entries from a XAML resource; throws when there is none.</summary>
        public Uri Source
        {
            get { return source; }
            set
            {
                var info = Application.GetResourceStream(value);
                if (info == null) throw new ArgumentException("No resource at " + value, "value");
                source = value;
                Markup.XamlLoader.Load(new StreamReader(info.Stream).ReadToEnd(), this);
            }
        }
    }
}
