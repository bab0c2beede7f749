/*
 * StoryBoard holds a collection of animations and passes each playback request (start, pause,
 * resume, stop) to the storyboard service of the current context, handing itself over as the
 * argument. The same animations field is exposed as the container's Children, and Dispose does
 * nothing.
 */
using UIT.Animations;
using System.Xml.Serialization;
using UIT.Controls.Containers;
using System;

namespace UIT.Animations {
    public class StoryBoard : IContainer<StoryBoard, IAnimation> {
        public void Start() {
            Context.Current.Storyboard.Start(this);
        }
        public void Pause() {
            Context.Current.Storyboard.Pause(this);
        }
        public void Resume() {
            Context.Current.Storyboard.Resume(this);
        }
        public void Stop(bool goToEnd) {
            Context.Current.Storyboard.Stop(this, goToEnd);
        }
        private DisposableObservableCollection<StoryBoard, IAnimation> animations;
        public DisposableObservableCollection<StoryBoard, IAnimation> Animations {
            get { return animations; }
            set { animations = value; }
        }

        #region IContainer<StoryBoard,IAnimation> Members
        /// <summary>
        /// Returns the same field as Animations. Assigning Animations therefore replaces what the
        /// container interface sees, and both stay null until something assigns them.
        /// </summary>
        IDisposableObservableCollection<StoryBoard, IAnimation> IContainer<StoryBoard, IAnimation>.Children {
            get {
                return animations;
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose() {
        }

        #endregion
    }
}
