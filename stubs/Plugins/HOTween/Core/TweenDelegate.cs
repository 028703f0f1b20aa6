// Stand-in for HOTween's TweenDelegate: the callback type that tweens call on update and on completion.
namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
