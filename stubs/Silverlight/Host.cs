// Stand-in for the Silverlight runtime: the host's part. It starts an application, prints its
// root visual as text and takes typed commands in place of clicks and keystrokes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;

namespace System.Windows
{
    public static class Host
    {
        /// <summary>
        /// Raises Startup, prints the tree, then reads "click N" and "type N TEXT" until the input
        /// ends, printing the tree after each; then raises Exit.
        /// </summary>
        public static void Run(Application application, TextReader input, TextWriter output)
        {
            application.OnStartup();
            List<UIElement> numbered = Print(application.RootVisual, output);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 3);
                int number;
                if (words.Length < 2 || !int.TryParse(words[1], out number) || (words[0] != "click" && words[0] != "type"))
                {
                    output.WriteLine("Commands: click N | type N TEXT");
                    continue;
                }
                UIElement element = number >= 1 && number <= numbered.Count ? numbered[number - 1] : null;
                if (words[0] == "click" && element is Button) ((Button)element).OnClick();
                else if (words[0] == "type" && element is TextBox) ((TextBox)element).Text = words.Length > 2 ? words[2] : "";
                else
                {
                    output.WriteLine("No {0} {1}", words[0] == "click" ? "button" : "text box", number);
                    continue;
                }
                numbered = Print(application.RootVisual, output);
            }
            application.OnExit();
        }

        /// <summary>One element a line, indented by depth; Buttons and TextBoxes are numbered.</summary>
        private static List<UIElement> Print(UIElement root, TextWriter output)
        {
            var numbered = new List<UIElement>();
            Print(root, 0, numbered, output);
            output.WriteLine();
            return numbered;
        }

        private static void Print(object element, int depth, List<UIElement> numbered, TextWriter output)
        {
            if (!(element is UIElement)) return;
            string text = element.GetType().Name;
            if (element is Button || element is TextBox)
            {
                numbered.Add((UIElement)element);
                text = "[" + numbered.Count + "] " + text;
            }
            if (element is Button) text += " \"" + ((Button)element).Content + "\"";
            if (element is TextBox) text += " \"" + ((TextBox)element).Text + "\"";
            if (element is TextBlock) text += " \"" + ((TextBlock)element).Text + "\"";
            output.WriteLine(new string(' ', depth * 2) + text);
            foreach (object child in Children(element))
                Print(child, depth + 1, numbered, output);
        }

        private static IEnumerable<object> Children(object element)
        {
            if (element is UserControl) return new object[] { ((UserControl)element).Content };
            if (element is ContentControl && !(element is Button)) return new[] { ((ContentControl)element).Content };
            if (element is Border) return new object[] { ((Border)element).Child };
            if (element is Panel) return ((Panel)element).Children;
            if (element is ItemsControl) return ((ItemsControl)element).Items;
            return new object[0];
        }
    }
}
