/*
 * Supplies localization keys for the guide's spoken lines, with one static key list per situation.
 * Each getter passes its list to GetRandomItem and returns the result. GetGameLevel3Bolts first
 * checks the inventory and the Level 3 bolt counter. When that gives no key, it falls back to a
 * general pick-up praise.
 */
using System.Collections.Generic;
using Com.Game;
using Com.Game.Level3;

namespace Com
{
	public class QuestGuidCommonPhrases
	{
		private static List<string> _commonRiddles = new List<string>{"GameLevelCommon.Guide.CommonRiddle1", "GameLevelCommon.Guide.CommonRiddle2",
			"GameLevelCommon.Guide.CommonRiddle3"};
		
		private static List<string> _praises = new List<string>{"GameLevelCommon.Guide.Praise1", "GameLevelCommon.Guide.Praise2",
			"GameLevelCommon.Guide.Praise3", "GameLevelCommon.Guide.Praise4", "GameLevelCommon.Guide.Praise5",
			"GameLevelCommon.Guide.Praise6", "GameLevelCommon.Guide.Praise7", "GameLevelCommon.Guide.Praise8",
			"GameLevelCommon.Guide.Praise9"};
		
		private static List<string> _praisesPickUp = new List<string>{"GameLevelCommon.Guide.PraisePickUp1", "GameLevelCommon.Guide.PraisePickUp2",
			"GameLevelCommon.Guide.PraisePickUp3", "GameLevelCommon.Guide.PraisePickUp4", "GameLevelCommon.Guide.PraisePickUp5",
			"GameLevelCommon.Guide.PraisePickUp6"};
		
		private static List<string> _praisesPickUpWithGuide = new List<string>{"GameLevelCommon.Guide.PraisePickUpWithGuide1"
		};

		private static List<string> _faultUsagePanelPart = new List<string>
			{ "GameLevelCommon.Guide.FaultActionPanelPart1", "GameLevelCommon.Guide.FaultActionPanelPart2" };
		
		private static List<string> _tapUsableItem = new List<string>
			{ "GameLevelCommon.Guide.TapUsableItem1", "GameLevelCommon.Guide.TapUsableItem2" };

		/// <summary>
		/// GetGameLevel3Bolts indexes this list by bolt count, so the position of each entry
		/// matters. The empty entries make counts 1 to 3 fall back to a pick-up praise.
		/// </summary>
		private static List<string> _level3BoltPraise = new List<string>
		{
			"GameLevel3.Guide.10.FindScrewBehindSound",
			string.Empty,
			string.Empty,
			string.Empty,
		};
		
		public static string GetCommonRiddle()
		{
			return _commonRiddles.GetRandomItem();
		}
		
		public static string GetPraise()
		{
			return _praises.GetRandomItem();
		}
		
		public static string GetPraisePickUp()
		{
			return _praisesPickUp.GetRandomItem();
		}
		
		public static string GetPraisePickUpWithGuide()
		{
			return _praisesPickUpWithGuide.GetRandomItem();
		}

		public static string GetFaultUsagePanelPart()
		{
			return _faultUsagePanelPart.GetRandomItem();
		}

		public static string GetTapUsableItem()
		{
			return _tapUsableItem.GetRandomItem();
		}

		/// <summary>
		/// Returns the bolt-specific key only when the player holds Level3Bolts and the slot for
		/// the current count is non-empty. Otherwise it returns GetPraisePickUp. For example, a
		/// count of 0 gives the find-screw key, and a count of 2 hits an empty slot and falls back.
		/// </summary>
		public static string GetGameLevel3Bolts()
		{
			string returnString = string.Empty;
			if (InventoryManager.Instance.IsExistsInInventory(InventoryObjectType.Level3Bolts))
			{
				int level3Bolts = GameLevel3AddObjectBolts.BoltsCount;
				// A negative count skips the lookup and leaves the string empty, which sends it to
				// the fallback below.
				if (level3Bolts >= 0)
				{
					returnString = _level3BoltPraise[level3Bolts];
				}
			}
			
			// This one check covers three cases: no bolts in the inventory, a negative count, or
			// an empty slot.
			if(string.IsNullOrEmpty(returnString))
			{
				returnString = GetPraisePickUp();
			}
			
			return returnString;
		}
	}
}
