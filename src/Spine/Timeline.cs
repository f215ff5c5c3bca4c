/*
 * Applies animation at a given time to a skeleton, collecting events fired since lastTime and
 * blending by alpha.
 */
using System.Collections.Generic;

namespace Spine
{
	public interface Timeline
	{
		void Apply(Skeleton skeleton, float lastTime, float time, List<Event> events, float alpha);
	}
}
