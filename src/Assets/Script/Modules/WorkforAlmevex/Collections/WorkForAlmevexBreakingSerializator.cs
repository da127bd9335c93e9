/*
 * Reads the breakage list for every level from a Resources text asset and deserializes it with
 * Json.NET.
 */
using System.Collections.Generic;
using Com.Json;
using UnityEngine;

namespace Com.GameWFF
{
	public class WorkForAlmevexBreakingSerializator
	{
		private const string ConfigPath = "Game/WFF/BreakingConfig";

		public static List<WorkForAlmevexBreaking> Load()
		{
			var breakignConfigs = new List<WorkForAlmevexBreaking> ();

			var textRes = Resources.Load(ConfigPath) as TextAsset;

			// A missing asset returns the empty list created above instead of null.
			if (textRes != null)
			{
				breakignConfigs = Newtonsoft.Json.JsonConvert.DeserializeObject <List<WorkForAlmevexBreaking>> (textRes.text);
			}

			return breakignConfigs;
		}
	}
}
