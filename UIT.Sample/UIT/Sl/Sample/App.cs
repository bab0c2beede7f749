/*
 * Defines the application, whose constructor sets StartupUri to the relative path
 * MyFirstPage.xaml.
 */
using System;
using UIT.Silverlight;

namespace UIT.Sl.Sample
{
   public class App : Silverlight.Application
    {
       public App()
       {
           StartupUri = new Uri("MyFirstPage.xaml", UriKind.Relative);
       }
    }
}
