/*
 * UnitAnimation adds nothing to Animation and inherits its events, duration, storyboard parent and
 * disposal unchanged.
 */
namespace UIT.Animations
{
    using UIT.Controls;
    using UIT.Style;

	public class UnitAnimation : Animation
	{
	}
}
