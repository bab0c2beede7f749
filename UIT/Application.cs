/*
 * Holds the application-wide services: a command processor passed in or created by default, a
 * control finder, and resource streams resolved through the current context. OnStart and OnStop
 * raise the Start and Stop events for any subscribers.
 */
using System;
using System.IO;
using UIT.Commands;
using UIT.Controls.Containers;

namespace UIT
{
    public class Application
    {
        public Application() : this(new CommandProcessor())
        {
        }

        public Application(CommandProcessor processor)
        {
            commandProcessor = processor;
        }

        public void OnStart()
        {
            if(Start != null) Start(this, EventArgs.Empty);
        }

        public void OnStop()
        {
            if(Stop != null) Stop(this, EventArgs.Empty);
        }

        public event EventHandler Start;
        public event EventHandler Stop;

        private CommandProcessor commandProcessor;

        public static Stream GetResourceStream(Uri target)
        {
            return Context.Current.GetStream(target);
        }

        public virtual IControlFinder ControlFinder
        {
            // Each read returns a new finder, so separate searches never share match state.
            get { return new ControlFinder(); }
        }

        public virtual CommandProcessor CommandProcessor
        {
            get { return commandProcessor; }
        }
    }
}
