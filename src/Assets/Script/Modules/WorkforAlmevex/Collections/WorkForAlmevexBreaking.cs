/*
 * Holds one breakage setup per level as a list of alternative repair sequences, of which Broke
 * picks one at random and CurrentInnerBreaking returns. IsBroken and the chosen index live only at
 * runtime and are skipped by JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.GameWFF
{	
	public class WorkForAlmevexBreaking
	{
		public LevelId Level;
		public WorkForAlmevexBreakingId BreakingId;
		public bool IsActive;
		public List<WorkForAlmevexBreakingInner> BreakingInner = new List<WorkForAlmevexBreakingInner> ();
		#region Utils

		#region bool IsBroken

		[Newtonsoft.Json.JsonIgnore]
		public bool IsBroken { get; private set; }

		#endregion

		#region int CurrentInnerBreakingId

		[Newtonsoft.Json.JsonIgnore]
		public int CurrentInnerBreakingId { get; private set; }

		#endregion

		#region WorkForAlmevexBreakingInner CurrentInnerBreaking

		[Newtonsoft.Json.JsonIgnore]
		public WorkForAlmevexBreakingInner CurrentInnerBreaking
		{
			get
			{
				return BreakingInner[CurrentInnerBreakingId];
			}
		}
		#endregion

		public void Broke()
		{
			IsBroken = true;
			// Unity's int Range excludes its maximum, so with 3 sequences the index is 0, 1 or 2.
			CurrentInnerBreakingId = UnityEngine.Random.Range (0, BreakingInner.Count);
		}

		public void Repair()
		{
			IsBroken = false;
		}
		#endregion
	}
}
