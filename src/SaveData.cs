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
		return v == 1;
	}

	/// <summary>
	/// Each stage's scores are saved under keys made from the stage name plus "No" plus the slot
	/// index, so renaming a stage orphans its saved scores.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.SetInt("isSaved", ToInt(Manager.isSaved));
		PlayerPrefs.SetFloat("volume", Manager.volume);
		PlayerPrefs.SetInt("nextPosition", MianGUI.nextPosition);
		PlayerPrefs.SetInt("piyoQuality", Manager.piyoQuality);
		int num = default(int);
		int num2 = default(int);
		num = 0;
		while (num < Manager.stageNum)
		{
			StageData stageData = Manager.arrStageData[num];
			for (num2 = 0; num2 < Manager.highScoreRecordMax; num2++)
			{
				PlayerPrefs.SetInt("highScoreS" + Manager.arrStageData[num].stageName + "No" + num2, stageData.highScore[num2]);
			}
			num++;
		}
		// Wallpaper points and unlock flags are written only while wallpapers are enabled, so
		// turning that off leaves their stored values untouched.
		if (wpManager.isEnable)
		{
			num = 0;
			while (num < Manager.stageNum)
			{
				PlayerPrefs.SetInt("wpPoint" + Manager.arrStageData[num].stageName, Manager.arrStageData[num].wpPoint);
				num++;
			}
			num = 0;
			while (num < wpManager.arrWpData.Length)
			{
				PlayerPrefs.SetInt(wpManager.arrWpData[num].wpname + "isGet", ToInt(wpManager.arrWpData[num].isGet));
				num++;
			}
		}
		Debug.Log("Save Data!!");
	}

	public static void Load()
	{
		// Load must run after arrStageData is filled and each stage's highScore array is
		// allocated, or the per-slot writes fail.
		Manager.isSaved = ToBoolean(PlayerPrefs.GetInt("isSaved", 0));
		Manager.highScore = PlayerPrefs.GetInt("highScore", 0);
		Manager.volume = PlayerPrefs.GetFloat("volume", 0.5f);
		MianGUI.nextPosition = PlayerPrefs.GetInt("nextPosition", 1);
		Manager.piyoQuality = PlayerPrefs.GetInt("piyoQuality", 1);
		int num = default(int);
		int num2 = default(int);
		int num3 = default(int);
		int num4 = default(int);
		num = 0;
		while (num < Manager.stageNum)
		{
			StageData stageData = Manager.arrStageData[num];
			for (num2 = 0; num2 < Manager.highScoreRecordMax; num2++)
			{
				stageData.highScore[num2] = PlayerPrefs.GetInt("highScoreS" + Manager.arrStageData[num].stageName + "No" + num2, 0);
				// Don, Curry and Kyuu also read scores stored under the numeric keys 0, 1 and 2,
				// which fill any slot still zero under the name key.
				num3 = -1;
				if (Manager.arrStageData[num].stageName == StageName.Don)
				{
					num3 = 0;
				}
				else
				{
					if (Manager.arrStageData[num].stageName == StageName.Curry)
					{
						num3 = 1;
					}
					else
					{
						if (Manager.arrStageData[num].stageName == StageName.Kyuu)
						{
							num3 = 2;
						}
					}
				}
				if (0 <= num3)
				{
					num4 = PlayerPrefs.GetInt("highScoreS" + num3 + "No" + num2, 0);
					if (stageData.highScore[num2] == 0)
					{
						stageData.highScore[num2] = num4;
					}
				}
			}
			num++;
		}
		// The single "highScore" key fills only the first slot of the first stage, and only when
		// that slot is still zero.
		if (Manager.arrStageData[0].highScore[0] == 0)
		{
			Manager.arrStageData[0].highScore[0] = Manager.highScore;
		}
		if (wpManager.isEnable)
		{
			num = 0;
			while (num < Manager.stageNum)
			{
				Manager.arrStageData[num].wpPoint = PlayerPrefs.GetInt("wpPoint" + Manager.arrStageData[num].stageName, 0);
				num++;
			}
			num = 0;
			while (num < wpManager.arrWpData.Length)
			{
				wpManager.arrWpData[num].isGet = ToBoolean(PlayerPrefs.GetInt(wpManager.arrWpData[num].wpname + "isGet", 0));
				num++;
			}
		}
		Debug.Log("Load Data!!");
	}

	/// <summary>
	/// This removes every PlayerPrefs key, settings included, not just scores.
	/// </summary>
	public static void Delete()
	{
		PlayerPrefs.DeleteAll();
		Debug.Log("Delete Data!!");
	}

	public virtual void Main()
	{
	}
}
