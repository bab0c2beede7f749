/*
 * Declares a Page subclass with TestClick, a public handler using the standard event signature.
 */
using System;
using UIT.Controls;
using UIT.Controls.Containers;
using System.Windows;

namespace UIT.Web.Sample
{
    public class MyFirstPage : Page
    {
        public void TestClick(object sender, EventArgs e)
        {
        }
    }
}
