/*
 * Holds a named state with Enter and Exit storyboards, a Style filled by markup content, and its
 * parent control. All of these are plain properties, and Dispose does nothing.
 */
using System;
using System.Windows.Markup;
using UIT.Animations;
using UIT.Controls;
using UIT.Events;
using UIT.Style;

namespace UIT.VisualStates {
    [ContentProperty("Style")]
    public class VisualState : IContainable<IControl>, IDisposable {

        public String Name { get; set; }

        public StoryBoard Enter { get; set; }

        public StoryBoard Exit { get; set; }

        public Style.Style Style { get; set; }

        public IControl Parent { get; set; }

        #region IDisposable Members

        public void Dispose() {
            
        }

        #endregion
    }
}
