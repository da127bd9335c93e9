/*
 * One alternative repair sequence, kept as the list of steps for a single breakage variant.
 */
using System.Collections.Generic;

namespace Com.GameWFF
{
	public class WorkForAlmevexBreakingInner
	{
		public List<WorkForAlmevexBreakingInnerStep> BreakingInnerSteps = new List<WorkForAlmevexBreakingInnerStep> ();
	}
}
