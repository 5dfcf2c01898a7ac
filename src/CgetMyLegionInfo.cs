/*
 * Plain data holder for one legion's details: identity, level, experience, member counts, notice
 * text and boolean flags.
 */
using LitJson;
using UnityEngine;

public class CgetMyLegionInfo {
		public int legionId;
		public string legionName;
		public int legionLevel;
		public int rankId;
		public int ownMemberCount;
		public int maxMemberCount;
		public string legionNotice;
		public int experience;
		public int maxExperience;
		public int memberLevel;
		public bool canOffer;
		public bool canJoinMoney;
		public bool canSignWar;
		public bool hadApply;

		/// <summary>
		/// No field of the outer class holds this struct; it stands alone.
		/// </summary>
		public struct upgradeTips { //军团等级提升开放特性（提示）
				public int legionLevel;
				public string tips;
		}
}
