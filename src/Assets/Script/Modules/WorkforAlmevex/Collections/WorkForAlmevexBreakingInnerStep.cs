/*
 * Describes one repair step: its type, the Resources paths of its scene and panel parts, and
 * whether it is an instrument. Prefabs, spawned objects, completion and usage data are
 * runtime-only and ignored by JSON.
 */
using System;
using UnityEngine;

namespace Com.GameWFF
{
	public class WorkForAlmevexBreakingInnerStep
	{
		public WorkForAlmevexBreakingInnerStepType Type;
		public string ScenePartResourcesPath;
		public string PanelPartResourcesPath;
		public bool IsInstrument;

		#region GameObject ScenePartPrefab

		[Newtonsoft.Json.JsonIgnore]
		public GameObject ScenePartPrefab;

		#endregion

		#region GameObject PanelPartPrefab

		[Newtonsoft.Json.JsonIgnore]
		public GameObject PanelPartPrefab;

		#endregion

		#region bool IsComplete

		[Newtonsoft.Json.JsonIgnore]
		public bool IsComplete;
		#endregion

		#region int UsageId

		[Newtonsoft.Json.JsonIgnore]
		public int UsageId;
		#endregion

		#region GameObject SceneGO

		[Newtonsoft.Json.JsonIgnore]
		public GameObject SceneGO;

		#endregion

		#region GameObject PanelGO

		[Newtonsoft.Json.JsonIgnore]
		public GameObject PanelGO;
		#endregion

		/// <summary>
		/// Reparents before tweening, so the 0.2 s move to local zero ends on wp. It does nothing
		/// until a panel object has been spawned.
		/// </summary>
		public void GoToNewWp(Transform wp)
		{
			if (PanelGO != null)
			{
				PanelGO.transform.parent = wp;
				LeanTween.moveLocal(PanelGO, Vector3.zero, 0.2f);
			}
		}
	}
}
