/*
 * Holds one stage's assets and settings, which are set in the inspector. Start allocates empty
 * high-score slots and turns the two weight arrays into running totals. It then copies the current
 * language's seal textures and strings into the shared seal arrays, so Singleton.Awake should have
 * set the language first.
 */
using System;
using UnityEngine;

[Serializable]
public class StageData : MonoBehaviour
{
	public StageName stageName;
	public bool isEnable;
	public Texture2D thumbImage;
	public Texture2D thumbImages;
	public Texture2D txMainTitle_ja;
	public Texture2D txMainTitle_en;
	public GameObject[] prefabTitleAcce;
	public GameObject prefabTitleSubAcce;
	public GameObject[] prefabBullet;
	public GameObject[] prefabBulletHigh;
	public GameObject[] prefabBulletLow;
	public GameObject[] prefabAcce;
	public int[] prefabAccePer;
	public GameObject[] prefabSubAcce;
	public int[] prefabSubAccePer;
	public GameObject[] prefabSpAcce;
	public GameObject[] prefabSpAcceLow;
	public GameObject prefabStageModel;
	public GameObject prefabFutaModel;
	public int[] highScore;
	public string twitter_tag_ja;
	public string twitter_tag_en;
	public Texture2D txStageSubTilte_ja;
	public Texture2D txStageSubTilte_en;
	public bool useLimitTime;
	public int limitTime;
	public int[] orangeNo;
	public int prepareTapToStartDistance;
	public Texture2D[] seal;
	public Texture2D[] seal_ja;
	public Texture2D[] seal_en;
	public int[] sealValue;
	public Texture2D[] seal_s;
	public Texture2D[] seal_s_ja;
	public Texture2D[] seal_s_en;
	public string[] seal_tw;
	public string[] seal_tw_ja;
	public string[] seal_tw_en;
	public int[] wpBonusPoint;
	public int wpPoint;
	public AudioSource bgmMain;
	public GameObject[] showOnPrepare;
	public GameObject[] hideOnPrepare;
	public GameObject[] showOnStartMain;
	public GameObject[] hideOnStartMain;

	public StageData()
	{
	}

	public virtual void Start()
	{
		// Replaces any existing array with zeros, so saved scores must be loaded after this runs.
		highScore = new int[Manager.highScoreRecordMax];
		int total = 0;
		// Running totals, e.g. weights 50, 30, 20 become 50, 80, 100.
		for (int i = 0; i < prefabAccePer.Length; i++)
		{
			total += prefabAccePer[i];
			prefabAccePer[i] = total;
		}
		total = 0;
		for (int i = 0; i < prefabSubAccePer.Length; i++)
		{
			total += prefabSubAccePer[i];
			prefabSubAccePer[i] = total;
		}
		// Each language array, and seal_tw and seal_s, need at least as many entries as seal.
		for (int i = 0; i < seal.Length; i++)
		{
			// Any language other than ja gets the English assets.
			if (Singleton.language == "ja")
			{
				seal[i] = seal_ja[i];
				seal_tw[i] = seal_tw_ja[i];
				seal_s[i] = seal_s_ja[i];
			}
			else
			{
				seal[i] = seal_en[i];
				seal_tw[i] = seal_tw_en[i];
				seal_s[i] = seal_s_en[i];
			}
		}
	}

	public virtual void Main()
	{
	}
}
