/*
 * Stores settings, per-stage high scores and wallpaper unlock flags in PlayerPrefs. Load reads the
 * same keys that Save writes and also falls back to older numeric-key and single high-score
 * entries. Load needs each stage's highScore array to exist. It must run after StageData.Start,
 * because Start replaces that array with zeros.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveData : MonoBehaviour
{
	public SaveData()
	{
	}

	public static int ToInt(bool v)
	{
		return v ? 1 : 0;
	}

	public static bool ToBoolean(int v)
	{
		// Only exactly 1 is true; any other stored value reads as false.
		return v == 1;
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("isSaved", ToInt(Manager.isSaved));
		PlayerPrefs.SetFloat("volume", Manager.volume);
		PlayerPrefs.SetInt("nextPosition", MianGUI.nextPosition);
		PlayerPrefs.SetInt("piyoQuality", Manager.piyoQuality);
		int i = 0;
		while (i < Manager.stageNum)
		{
			StageData stageData = Manager.arrStageData[i];
			for (int slot = 0; slot < Manager.highScoreRecordMax; slot++)
			{
				// The key embeds the stage enum's name, e.g. highScoreSCurryNo2 for slot 2.
				PlayerPrefs.SetInt("highScoreS" + Manager.arrStageData[i].stageName + "No" + slot, stageData.highScore[slot]);
			}
			i++;
		}
		// Wallpaper data is written only when that feature is enabled, and Load checks the same
		// flag.
		if (wpManager.isEnable)
		{
			i = 0;
			while (i < Manager.stageNum)
			{
				PlayerPrefs.SetInt("wpPoint" + Manager.arrStageData[i].stageName, Manager.arrStageData[i].wpPoint);
				i++;
			}
			i = 0;
			while (i < wpManager.arrWpData.Length)
			{
				PlayerPrefs.SetInt(wpManager.arrWpData[i].wpname + "isGet", ToInt(wpManager.arrWpData[i].isGet));
				i++;
			}
		}
		Debug.Log("Save Data!!");
	}

	public static void Load()
	{
		Manager.isSaved = ToBoolean(PlayerPrefs.GetInt("isSaved", 0));
		Manager.highScore = PlayerPrefs.GetInt("highScore", 0);
		Manager.volume = PlayerPrefs.GetFloat("volume", 0.5f);
		MianGUI.nextPosition = PlayerPrefs.GetInt("nextPosition", 1);
		Manager.piyoQuality = PlayerPrefs.GetInt("piyoQuality", 1);
		int i = 0;
		while (i < Manager.stageNum)
		{
			StageData stageData = Manager.arrStageData[i];
			for (int slot = 0; slot < Manager.highScoreRecordMax; slot++)
			{
				stageData.highScore[slot] = PlayerPrefs.GetInt("highScoreS" + Manager.arrStageData[i].stageName + "No" + slot, 0);
				// Don, Curry and Kyuu also have entries under numeric stage keys 0 to 2.
				int numericKey = -1;
				if (Manager.arrStageData[i].stageName == StageName.Don)
				{
					numericKey = 0;
				}
				else
				{
					if (Manager.arrStageData[i].stageName == StageName.Curry)
					{
						numericKey = 1;
					}
					else
					{
						if (Manager.arrStageData[i].stageName == StageName.Kyuu)
						{
							numericKey = 2;
						}
					}
				}
				if (0 <= numericKey)
				{
					int numericScore = PlayerPrefs.GetInt("highScoreS" + numericKey + "No" + slot, 0);
					// The numeric key is used only when the named key gave 0, e.g. Curry slot 2
					// falls back to highScoreS1No2.
					if (stageData.highScore[slot] == 0)
					{
						stageData.highScore[slot] = numericScore;
					}
				}
			}
			i++;
		}
		// The lone highScore key fills only the first stage's top slot, and only if that slot is
		// still 0.
		if (Manager.arrStageData[0].highScore[0] == 0)
		{
			Manager.arrStageData[0].highScore[0] = Manager.highScore;
		}
		if (wpManager.isEnable)
		{
			i = 0;
			while (i < Manager.stageNum)
			{
				Manager.arrStageData[i].wpPoint = PlayerPrefs.GetInt("wpPoint" + Manager.arrStageData[i].stageName, 0);
				i++;
			}
			i = 0;
			while (i < wpManager.arrWpData.Length)
			{
				wpManager.arrWpData[i].isGet = ToBoolean(PlayerPrefs.GetInt(wpManager.arrWpData[i].wpname + "isGet", 0));
				i++;
			}
		}
		Debug.Log("Load Data!!");
	}

	public static void Delete()
	{
		// Clears every PlayerPrefs key, not just the ones written here.
		PlayerPrefs.DeleteAll();
		Debug.Log("Delete Data!!");
	}

	public virtual void Main()
	{
	}
}
