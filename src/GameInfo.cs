/*
 * Holds the game's tuning numbers in one shared instance, grouped into stage, water, plant, skill,
 * shop attribute and mission data. Values sit in EncodeInt fields, so readers call GetValue;
 * PlantsManager and AttributeManager read the plant damage, level and attribute figures.
 */
using System.Collections.Generic;

/// <summary>
/// num is the count a mission step asks for; each key shown ends with its num.
/// </summary>
public class MissionInfo
{
	public int num;
	public string key;
}

/// <summary>
/// The game's balance data.
/// </summary>
public class GameInfo
{
	public static GameInfo I = new GameInfo ();

	public class StageInfo
	{
		public EncodeInt stageTime = new EncodeInt (25);
		public EncodeInt waterGenTime = new EncodeInt (2);
		public EncodeInt waterGenNum = new EncodeInt (8);
		/// <summary>
		/// The explain_msg5 text states 50 itself, so it does not follow a change here.
		/// </summary>
		public EncodeInt gameOverCount = new EncodeInt (50);
		public EncodeInt stageGold = new EncodeInt (10);
		public EncodeInt stageAddGold = new EncodeInt (2);
		public EncodeInt goldChangeStage = new EncodeInt (3);
		/// <summary>
		/// AttributeManager.GetAbility adds this to PLUS_GOLD's ability x level: with ability 2 at
		/// level 3 the result is 2 * 3 + 10 = 16.
		/// </summary>
		public EncodeInt additionalGoldStage = new EncodeInt (10);
		/// <summary>Gold seeds won for each stage passed.</summary>
		public EncodeInt stageGoldSeed = new EncodeInt (5);
	}

	public class WaterInfo
	{
		public EncodeInt health = new EncodeInt (10);
		public EncodeInt addHealth = new EncodeInt (5);
		/// <summary>Health times this for each WATER_TYPE.</summary>
		public EncodeInt[] healthRate = { new EncodeInt (1), new EncodeInt (4), new EncodeInt (10) };
		/// <summary>The last drop of a stage is a MINIBOSS, of every bossStage-th stage a BOSS.</summary>
		public EncodeInt bossStage = new EncodeInt (5);
	}

	public class PlantInfo
	{
		public EncodeInt price = new EncodeInt (2);
		public EncodeInt attackTime = new EncodeInt (1);
		/// <summary>Seed weights by PLANT_TYPE.</summary>
		public EncodeInt[] plantProb = { new EncodeInt (60), new EncodeInt (30), new EncodeInt (10), new EncodeInt (0), new EncodeInt (0), new EncodeInt (0) };
		/// <summary>
		/// Each kind triples the last, so merging three plants of one kind into one of the next
		/// keeps base damage even: 3 x 1 = 3, 3 x 3 = 9.
		/// </summary>
		public EncodeInt[] damage = { new EncodeInt (1), new EncodeInt (3), new EncodeInt (9), new EncodeInt (27), new EncodeInt (81), new EncodeInt (243) };
		/// <summary>Damage percent added by each level.</summary>
		public EncodeInt levelWeight = new EncodeInt (20);
		/// <summary>
		/// Passed to OnUpgradeChange by PlantsManager.LevelUp on each level.
		/// </summary>
		public EncodeInt levelGold = new EncodeInt (10);
	}

	public class SkillInfo
	{
		public EncodeInt scissorsPrice = new EncodeInt (3);
		public EncodeInt solarFlarePrice = new EncodeInt (5);
	}

	public class AttributeInfo
	{
		public EncodeInt price;
		public EncodeInt addPrice;
		public EncodeInt ability;
		public EncodeInt maxUpgrade;

		/// <summary>
		/// Wraps each plain argument in its own EncodeInt.
		/// </summary>
		public AttributeInfo (int price, int addPrice, int ability, int maxUpgrade)
		{
			this.price = new EncodeInt (price);
			this.addPrice = new EncodeInt (addPrice);
			this.ability = new EncodeInt (ability);
			this.maxUpgrade = new EncodeInt (maxUpgrade);
		}
	}

	/// <summary>
	/// Each section is made once, together with the GameInfo.
	/// </summary>
	public StageInfo stageInfo = new StageInfo ();
	public WaterInfo waterInfo = new WaterInfo ();
	public PlantInfo plantInfo = new PlantInfo ();
	public SkillInfo skillInfo = new SkillInfo ();

	/// <summary>By ATTRIBUTE_TYPE: price, addPrice (percent a level, 0 for linear), ability, maxUpgrade.</summary>
	public AttributeInfo[] attributeInfo = {
		new AttributeInfo (0, 0, 0, 1),
		new AttributeInfo (1, 0, 1, 10),
		new AttributeInfo (2, 0, 2, 10),
		new AttributeInfo (3, 0, 5, 10),
		new AttributeInfo (5, 150, 10, 10),
		new AttributeInfo (8, 150, 20, 10),
		new AttributeInfo (10, 150, 50, 10),
		new AttributeInfo (5, 200, 1, 5),
		new AttributeInfo (2, 0, 5, 10),
		new AttributeInfo (5, 200, -1, 8),
		new AttributeInfo (3, 150, 2, 10),
		new AttributeInfo (3, 150, 3, 10),
		new AttributeInfo (5, 200, 10, 5),
	};

	/// <summary>By MISSION_TYPE, in the order they unlock.</summary>
	public List<MissionInfo>[] missionInfo = {
		new List<MissionInfo> { new MissionInfo { num = 1, key = "level_1" }, new MissionInfo { num = 3, key = "level_3" }, new MissionInfo { num = 5, key = "level_5" } },
		new List<MissionInfo> { new MissionInfo { num = 5, key = "stage_5" }, new MissionInfo { num = 10, key = "stage_10" }, new MissionInfo { num = 20, key = "stage_20" } },
	};
}
