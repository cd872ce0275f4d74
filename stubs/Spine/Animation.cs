// Stand-in for the Spine runtime: Animation, a named animation of a skeleton and its length in seconds.
// No timelines are kept: nothing is posed or drawn here.
namespace Spine
{
	public class Animation
	{
		internal readonly string name;
		internal readonly float duration;

		internal Animation(string name, float duration)
		{
			this.name = name;
			this.duration = duration;
		}

		public string Name { get { return name; } }

		public float Duration { get { return duration; } }
	}
}
