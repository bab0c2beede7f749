/*
 * Animation holds a duration, a reference to its owning storyboard and three lifecycle events. The
 * class itself never raises Starting, Started or Finished, and disposing it only drops the event
 * subscribers.
 */
namespace UIT.Animations
{
	using System;
    using UIT.Controls;
	using UIT.Style;
	using UIT.Markup;
	using System.Xml.Serialization;

	public class Animation : IAnimation
	{
		#region Events **************************************************************************************************************************************************************
		public event EventHandler Starting;
		
		public event EventHandler Started;
		
		public event EventHandler Finished;
		#endregion

		#region Properties **********************************************************************************************************************************************************
		public StoryBoard Parent { get; set; }

		#endregion
		#region IDisposable Members *************************************************************************************************************************************************
		/// <summary>
		/// Clearing the three events releases all handlers, so this animation no longer references
		/// its subscribers. Parent and Duration are left as they are.
		/// </summary>
		public void Dispose()
		{
			Starting = null;
			Started = null;
			Finished = null;
		}
		#endregion

		#region IAnimation Members **************************************************************************************************************************************************
		public TimeSpan Duration { get; set; }
		#endregion
	}
}
