// Stand-in for the Silverlight runtime: the host's part. It starts an application, prints its
// root visual as text and takes typed commands in place of clicks and keystrokes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace System.Windows
{
    public static class Host
    {
        /// <summary>
        /// Raises Startup, prints the tree, then reads "click N", "type N TEXT" and
        /// "key N CODE [MODIFIERS]" until the input ends, printing the tree after each; then raises Exit.
        /// </summary>
        public static void Run(Application application, TextReader input, TextWriter output)
        {
            application.OnStartup();
            List<UIElement> numbered = Print(application.RootVisual, output);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 3);
                int number, code = 0;
                ModifierKeys modifiers = ModifierKeys.None;
                bool isKey = words[0] == "key" && words.Length > 2 && TryParseKey(words[2], out code, out modifiers);
                if (words.Length < 2 || !int.TryParse(words[1], out number) || (words[0] != "click" && words[0] != "type" && !isKey))
                {
                    output.WriteLine("Commands: click N | type N TEXT | key N CODE [MODIFIERS]");
                    continue;
                }
                UIElement element = number >= 1 && number <= numbered.Count ? numbered[number - 1] : null;
                if (words[0] == "click" && element is Button) ((Button)element).OnClick();
                else if (words[0] == "type" && element is TextBox) ((TextBox)element).Text = words.Length > 2 ? words[2] : "";
                else if (isKey && element != null) SendKey(application.RootVisual, element, code, modifiers);
                else
                {
                    output.WriteLine("No {0} {1}", words[0] == "click" ? "button" : words[0] == "type" ? "text box" : "element", number);
                    continue;
                }
                numbered = Print(application.RootVisual, output);
            }
            application.OnExit();
        }

        /// <summary>CODE, then the modifiers held, e.g. "83 Control, Shift".</summary>
        private static bool TryParseKey(string text, out int code, out ModifierKeys modifiers)
        {
            string[] parts = text.Split(new[] { ' ' }, 2);
            modifiers = ModifierKeys.None;
            return int.TryParse(parts[0], out code) && (parts.Length < 2 || Enum.TryParse(parts[1], out modifiers));
        }

        /// <summary>
        /// Holds the modifiers and sends the key to the element, then, as KeyDown is routed, to each
        /// element that holds it up to the root, until one handles it.
        /// </summary>
        private static void SendKey(UIElement root, UIElement element, int code, ModifierKeys modifiers)
        {
            Keyboard.Modifiers = modifiers;
            try { Route(root, element, new KeyEventArgs(code)); }
            finally { Keyboard.Modifiers = ModifierKeys.None; }
        }

        /// <summary>True when holder is the element or holds it; the key reaches the element first, its holders on the way back.</summary>
        private static bool Route(object holder, UIElement element, KeyEventArgs e)
        {
            if (holder != element && !Children(holder).Any(child => Route(child, element, e))) return false;
            if (!e.Handled) ((UIElement)holder).OnKeyDown(e);
            return true;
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
