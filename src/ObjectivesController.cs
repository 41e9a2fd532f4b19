/*
 * Tracks progress toward the current level's objective and decides whether it was met. On Awake,
 * the two characters at index 5 of the current level name give a level number that picks an
 * ObjectivesData entry, and the stored objective index picks one of that entry's objectives; Init
 * then fills in or adjusts its comparison targets. Gameplay code feeds counters into the shared
 * static currentValues through AddObjectiveValue or SetObjectiveValue. SavePhase snapshots the
 * counters as a checkpoint, ResetPhase restores the snapshot and ResetLevel clears it. SaveLevel
 * compares the counters with the targets, records the achievement and awards coins.
 */
using UnityEngine;
using Toolkit.Controllers;

public class ObjectivesController : MonoBehaviour 
{
	/// <summary>
	/// Cached lookup: Instance searches the scene only while this is null or refers to a destroyed
	/// object, since Unity's bool conversion treats both as false.
	/// </summary>
	private static ObjectivesController instance;

	#region Initialization

	// instance

	public static ObjectivesController Instance()
	{
		if (!instance) 
		{
			instance = FindObjectOfType(typeof(ObjectivesController)) as ObjectivesController;
		}
		
		return instance;
	}

	/// <summary>
	/// Counter i is compared with targets[i], so an objective can use at most this many targets.
	/// </summary>
	public const int objectivesCount = 3;
	public ObjectivesData[] objectivesDatas;

	/// <summary>
	/// These are static, so every caller reaches the same objective and counters without holding a
	/// reference to the component.
	/// </summary>
	public static ObjectivesData objectivesData;
	public static Objective currentObjective;
	public static bool achieved = false;

	public static int[] currentValues = new int[objectivesCount];
	/// <summary>
	/// Checkpoint copy of currentValues, written by SavePhase and restored by ResetPhase.
	/// </summary>
	private static int[] phaseValues = new int[objectivesCount];

	void Awake()
	{
		// The level number is 1-based: a name with "03" at index 5 gives level 3 and
		// objectivesDatas[2]. int.Parse throws if those characters are not digits.
		int level = int.Parse(PreferencesManager.currentLevel.Substring(5,2));
		objectivesData = objectivesDatas[level - 1];
		int index = PreferencesManager.ObjectiveIndex(PreferencesManager.currentLevel);
		// An index of 3 or more is clamped to the last objective so Awake still has one. The Add,
		// Set and Save methods instead return early for such an index.
		index = Mathf.Min(index, objectivesCount - 1);
		currentObjective = objectivesData.objectives[index];
		// Init must run before SaveLevel because it sets the targetType flags that the comparison
		// reads.
		currentObjective.Init();
	}

	public static void AddObjectiveValue(ObjectiveType objectiveType, params int[] values)
	{
		int index = PreferencesManager.ObjectiveIndex(PreferencesManager.currentLevel);
		if (index >= objectivesCount)
		{
			return;
		}
		// Events for any other objective type are ignored. values[i] adds to counter i, so a call
		// with two values updates both counters of a combined objective. values must have at most
		// objectivesCount entries.
		if(currentObjective.objectiveType == objectiveType)
		{
			string msg = string.Empty;
			for(int i = 0; i < values.Length; i++)
			{
				currentValues[i] += values[i];
				msg = msg + " " + currentValues[i];
			}
			Debug.Log(currentObjective + " value : " + msg);
		}
	}

	/// <summary>
	/// Overwrites the counters instead of adding to them, which suits counters that hold a current
	/// state rather than a running total.
	/// </summary>
	public static void SetObjectiveValue(ObjectiveType objectiveType, params int[] values)
	{
		int index = PreferencesManager.ObjectiveIndex(PreferencesManager.currentLevel);
		if (index >= objectivesCount)
		{
			return;
		}
		if(currentObjective.objectiveType == objectiveType)
		{
			for(int i = 0; i < values.Length; i++)
			{
				currentValues[i] = values[i];
			}
		}
	}

	#endregion

	/// <summary>
	/// Rolls back to the last checkpoint and clears achieved: a counter at 5 with a checkpoint of 2
	/// becomes 2.
	/// </summary>
	public static void ResetPhase()
	{
		for(int i = 0; i < currentValues.Length; i++)
		{
			currentValues[i] = phaseValues[i];
		}
		achieved = false;
	}

	/// <summary>
	/// The checkpoint is zeroed first, so the following ResetPhase also zeroes the counters.
	/// </summary>
	public static void ResetLevel()
	{
		for(int i = 0; i < phaseValues.Length; i++)
		{
			phaseValues[i] = 0;
		}
		ResetPhase();
	}

	public static void SavePhase()
	{
		int index = PreferencesManager.ObjectiveIndex(PreferencesManager.currentLevel);
		if (index >= objectivesCount)
		{
			return;
		}
		for(int i = 0; i < currentValues.Length; i++)
		{
			phaseValues[i] = currentValues[i];
		}
	}

	public static void SaveLevel()
	{
		int index = PreferencesManager.ObjectiveIndex(PreferencesManager.currentLevel);
		if (index >= objectivesCount)
		{
			// No objective is left for this level, so nothing is checked and achieved is reported
			// false.
			achieved = false;
			return;
		}

		// Checkpointing first means the counters checked here survive a later ResetPhase.
		SavePhase();
		bool complete = true;
		// Every target must pass at least one test below, and the first failing target ends the
		// loop with complete false. An empty targets array counts as complete.
		for(int i = 0; i < currentObjective.targets.Length; i++)
		{
			// Dress objectives compare the counter with the item field cast to int, not with
			// value.
			if(currentObjective.objectiveType == ObjectiveType.DressHat 
				&& (int)currentObjective.targets[i].hat == currentValues[i])
			{
				continue;
			}
			if(currentObjective.objectiveType == ObjectiveType.DressDecorate 
				&& (int)currentObjective.targets[i].decorate == currentValues[i])
			{
				continue;
			}
			if(currentObjective.objectiveType == ObjectiveType.DressFoot 
				&& (int)currentObjective.targets[i].foot == currentValues[i])
			{
				continue;
			}
			// targetType is a flag set. With Equals|GreaterThan and value 10, a counter of 10
			// passes through Equals, 12 passes through GreaterThan, and 9 fails.
			if(((int)currentObjective.targets[i].targetType & (int)TargetType.Equals) > 0
				&& currentObjective.targets[i].value == currentValues[i])
			{
				continue;
			}
			if(((int)currentObjective.targets[i].targetType & (int)TargetType.GreaterThan) > 0
				&& currentValues[i] > currentObjective.targets[i].value)
			{
				continue;
			}
			if(((int)currentObjective.targets[i].targetType & (int)TargetType.LessThan) > 0
				&& currentValues[i] < currentObjective.targets[i].value)
			{
				continue;
			}
			complete = false;
			break;
		}

		// achieved
		if (complete)
		{
			// Marks this objective achieved for the level and adds its rewardCoins to the coin
			// total.
			PreferencesManager.AchieveObjective(PreferencesManager.currentLevel);

			// obtain coins
			PreferencesManager.totalCoins += currentObjective.rewardCoins;
		}
		achieved = complete;
	}
}

[System.Serializable]
public class Objective
{
	[SerializeField]
	public ObjectiveType objectiveType;
	[SerializeField]
	public Target[] targets;
	[SerializeField]
	public int rewardCoins = 100;

	/// <summary>
	/// Types with a fixed goal get one generated target, for example AllBlueCrystal requires
	/// counter 0 to equal exactly 3. The other types keep their serialized targets and only receive
	/// comparison flags, so those types need targets set in the inspector.
	/// </summary>
	public void Init()
	{
		switch(objectiveType)
		{
			case ObjectiveType.Complete:
			{
				Target target = new Target();
				target.targetType = TargetType.Equals;
				target.value = 1;
				targets = new Target[1]{target};
			}
			break;
			case ObjectiveType.ContinueNotGreaterThan:
			{
				// Equals|LessThan means "at most": with value 4, counters of 4 or less pass.
				targets[0].targetType = TargetType.Equals | TargetType.LessThan;
			}
			break;
			case ObjectiveType.CubesNotLessThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.GreaterThan;
			}
			break;
			case ObjectiveType.AllBlueCrystal:
			{
				Target target = new Target();
				target.targetType = TargetType.Equals;
				target.value = 3;
				targets = new Target[1]{target};
			}
			break;
			case ObjectiveType.HiddenCubesNotLessThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.GreaterThan;
			}
			break;
			case ObjectiveType.RedCrystal:
			{
				Target target = new Target();
				target.targetType = TargetType.Equals;
				target.value = 1;
				targets = new Target[1]{target};
			}
			break;
			case ObjectiveType.JumpNotGreaterThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.LessThan;
			}
			break;
			case ObjectiveType.TransprotNotGreaterThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.LessThan;
			}
			break;
			case ObjectiveType.JumpNotLessThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.GreaterThan;
			}
			break;
			case ObjectiveType.TransportNotLessThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.GreaterThan;
			}
			break;
			case ObjectiveType.TransportAirNotLessThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.GreaterThan;
			}
			break;
			case ObjectiveType.JumpPointNotLessThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.GreaterThan;
			}
			break;
			case ObjectiveType.MagmaOrSwampNotLessThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.GreaterThan;
			}
			break;
			case ObjectiveType.ThronesNotLessThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.GreaterThan;
			}
			break;
			case ObjectiveType.DressHat:
			{
				targets[0].targetType = TargetType.Equals;
			}
			break;
			case ObjectiveType.DressDecorate:
			{
				targets[0].targetType = TargetType.Equals;
			}
			break;
			case ObjectiveType.DressFoot:
			{
				targets[0].targetType = TargetType.Equals;
			}
			break;
			case ObjectiveType.CubesNotLessThanAndJumpNotGreatThan:
			{
				// Combined objectives pair counter 0 with an "at least" target and counter 1 with
				// an "at most" target, so callers must pass values in that order.
				targets[0].targetType = TargetType.Equals | TargetType.GreaterThan;
				targets[1].targetType = TargetType.Equals | TargetType.LessThan;
			}
			break;
			case ObjectiveType.JumpNotGreaterThanAndContinueNotGreaterThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.LessThan;
				targets[1].targetType = TargetType.Equals | TargetType.LessThan;
			}
			break;
			case ObjectiveType.CubesNotLessThanAndContinueNotGreaterThan:
			{
				targets[0].targetType = TargetType.Equals | TargetType.GreaterThan;
				targets[1].targetType = TargetType.Equals | TargetType.LessThan;
			}
			break;
		}
	}

	/// <summary>
	/// Indexed by (int)objectiveType, so entries must follow the enum's declaration order. {0} and
	/// {1} stand for the first and second target.
	/// </summary>
	public static string[] objectiveFormat = new string[]{
		"最终成功的到达终点！",
		"找到全部三个蓝水晶并把他们放回祭台",
		"找到红水晶，并带回他该去的地方",
		"头上戴着 {0} 到达最后的祭台",
		"身上带着 {0} 成功抵达终点",
		"脚上穿着 {0} 最终跨过终点",
		"成功抵达终点且仔细的收集到 {0} 个立方",
		"跳跃不超过 {1} 次并且收集 {0} 个立方",
		"收集 {0} 个立方且利用立方继续不超过 {1} 次",
		"完成关卡并且依靠立方的帮助不超过 {0} 次",
		"在关卡中意外的找到 {0} 个特殊立方",
		"在成功抵达终点前跳跃了至少 {0} 下",
		"平安的到达终点且途中跳跃不超过 {0} 次",
		"复活不超过 {1} 次的情况下至多跳 {0} 下",
		"到达最后的祭坛并且翻转至少 {0} 次",
		"在翻转不超过 {0} 次的情况下成功抵达终点",
		"利用 (跳跃点) 二连跳至少 {0} 次",
		"跳到空中再进行翻转 {0} 次",
		"在关卡里跨过至少 {0} 个尖刺",
		"在关卡里征服 炽热的岩浆/危险的沼泽 {0} 次"
	};

	public override string ToString()
	{
		// Dress types first replace {0} with targets[0].value cast to the item enum, so the enum's
		// name is printed.
		string format = objectiveFormat[(int)objectiveType];
		switch(objectiveType)
		{
			case ObjectiveType.DressHat:
			format = string.Format(format, (Hat)targets[0].value);
			break;
			case ObjectiveType.DressDecorate:
			format = string.Format(format, (Decorate)targets[0].value);
			break;
			case ObjectiveType.DressFoot:
			format = string.Format(format, (Foot)targets[0].value);
			break;
		}
		// Target[] converts to the params object array, so {0} and {1} print targets[0] and
		// targets[1] through their ToString.
		return string.Format(format, targets);
	}
}

[System.Serializable]
public class ObjectivesData
{
	/// <summary>
	/// One entry per objective index of the level. Awake reads at most the first three.
	/// </summary>
	public Objective[] objectives;
}
