/*
 * Loads the theme resource dictionaries of an assembly and keeps them in a per-assembly cache. It
 * also searches those dictionaries across every loaded assembly to find a resource key.
 * GetAssemblyResource tries both themes/generic.xaml and themes/generic.xbf from the assembly's
 * component path. FindResource calls it for each assembly in the AppDomain. CorrectClrNamespace
 * copies a XAML stream node by node and adds the assembly name to default clr-namespace
 * declarations that lack one.
 */
namespace UIT.Sl.Utils
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Reflection;
   using System.Security;
   using System.Windows;
   using System.Windows.Resources;
   using System.Xml;

   public static class Extensions
   {
      /// <summary>
      /// Only the merged result is added here, when both theme files load. If only one loads, that
      /// dictionary is returned without being stored, so later calls load it again. If neither
      /// loads, null is returned.
      /// </summary>
      private static Dictionary<Assembly, ResourceDictionary> resources = new Dictionary<Assembly, ResourceDictionary>();
     
      public static ResourceDictionary GetAssemblyResource(Assembly assembly)
      {
         // The lock is taken on the assembly object itself, so concurrent calls for the same
         // assembly run one at a time.
         lock (assembly)
         {
            ResourceDictionary result;

            if (resources.TryGetValue(assembly, out result)) return result;

            // look for /themes/generic.xaml
            ResourceDictionary codeDictionary = TryBuildDict("/" + assembly.FullName.Substring(0, assembly.FullName.IndexOf(',')) + ";component/themes/generic.xaml");
            // The short name is the part of FullName before the first comma. For example, "MyLib,
            // Version=..." gives "/MyLib;component/themes/generic.xbf".
            ResourceDictionary codeDictionary2 = TryBuildDict("/" + assembly.FullName.Substring(0, assembly.FullName.IndexOf(',')) + ";component/themes/generic.xbf");

            if (codeDictionary == null) return codeDictionary2;
            if (codeDictionary2 == null) return codeDictionary;

            // When both files exist, they are merged in this order into a new dictionary, which is
            // then cached.
            result = new ResourceDictionary();
            result.MergedDictionaries.Add(codeDictionary);
            result.MergedDictionaries.Add(codeDictionary2);

            resources.Add(assembly, result);

            return result;
         }
      }

      private static ResourceDictionary TryBuildDict(string uri)
      {
         try
         {
            // Setting Source loads the resource. Any exception, such as a missing file, turns into
            // null so that the caller can try the other file.
            return new ResourceDictionary() { Source = new Uri(uri, UriKind.Relative) };
         }
         catch (Exception)
         {
            return null;
         }
      }

      private static Stream CorrectClrNamespace(Stream serializedDict, string assemblyName)
      {
         // Reading Length needs a seekable input stream. The input length is only used as the
         // starting capacity.
         Stream stream = new MemoryStream((int)serializedDict.Length);
         XmlReader reader = XmlReader.Create(serializedDict);
         XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings() { OmitXmlDeclaration = true });
         
         bool started = false;
         bool empty = false;
         // When started is true, the reader is already on an attribute from MoveToFirstAttribute
         // or MoveToNextAttribute. That attribute is handled without calling Read, because Read
         // would skip the remaining attributes.
         while (started || reader.Read())
         {
            started = false;
            switch (reader.NodeType)
            {
               case XmlNodeType.Attribute:
                  string value = reader.Value;
                  // Only the default declaration (xmlns="...") has the local name "xmlns".
                  // Prefixed declarations such as xmlns:x are left as they are. For example,
                  // "clr-namespace:Foo" becomes "clr-namespace:Foo;assembly=" plus the assembly
                  // name.
                  if (reader.LocalName == "xmlns" && value.StartsWith("clr-namespace:") && !value.Contains(";assembly="))
                     value += ";assembly=" + assemblyName;
                  writer.WriteAttributeString(reader.LocalName, reader.NamespaceURI, value);
                  started = reader.MoveToNextAttribute();
                  // After the last attribute of an empty element, the element is closed here
                  // because no EndElement node follows.
                  if (!started && empty) writer.WriteEndElement();
                  break;
               case XmlNodeType.CDATA:
                  writer.WriteCData(reader.Value);
                  break;
               case XmlNodeType.Comment:
                  writer.WriteComment(reader.Value);
                  break;
               case XmlNodeType.Document:
                  writer.WriteStartDocument();
                  break;
               case XmlNodeType.DocumentFragment:
                  throw new NotSupportedException();
               case XmlNodeType.DocumentType:
                  writer.WriteDocType(reader.Name, null, null, reader.Value);
                  break;
               case XmlNodeType.Element:
                  writer.WriteStartElement(reader.LocalName, reader.NamespaceURI);
                  // An empty element has no end element node: it is closed after its attributes.
                  empty = reader.IsEmptyElement;
                  started = reader.MoveToFirstAttribute();
                  if (!started && empty) writer.WriteEndElement();
                  break;
               case XmlNodeType.EndElement:
                  writer.WriteEndElement();
                  break;
               case XmlNodeType.Entity:
               case XmlNodeType.EndEntity:
                  throw new NotSupportedException();
               case XmlNodeType.EntityReference:
                  writer.WriteEntityRef(reader.Name);
                  break;
               case XmlNodeType.Notation:
                  break;
               case XmlNodeType.ProcessingInstruction:
                  writer.WriteProcessingInstruction(reader.Name, reader.Value);
                  break;
               case XmlNodeType.SignificantWhitespace:
                  // Significant whitespace is written as an entity reference named nbsp, not as
                  // the original characters.
                  writer.WriteEntityRef("nbsp");
                  break;
               case XmlNodeType.Text:
                  writer.WriteString(reader.Value);
                  break;
               case XmlNodeType.Whitespace:
                  writer.WriteWhitespace(reader.Value);
                  break;
               case XmlNodeType.XmlDeclaration:
                  writer.WriteProcessingInstruction("xml", reader.Name);
                  break;
            }
         }
         // Writes out what the writer holds, and rewinds so the caller reads from the start.
         writer.Flush();
         stream.Position = 0;
         return stream;
      }

      public static T FindResource<T>(this object key)
      {
         // Assemblies are searched in the order the AppDomain returns them, and the first non-null
         // match wins. A match of the wrong type makes the cast throw. When no assembly has the
         // key, default(T) is returned.
         Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
         for (int i = 0; i < assemblies.Length; i++)
         {
            Assembly assembly = assemblies[i];
            ResourceDictionary dictionary = GetAssemblyResource(assembly);
            if (dictionary == null) continue;

            object obj = dictionary[key];
            if (obj != null) return (T)obj;
         }
         return default(T);
      }
   }
}
