/*
 * Drives the title scene through the Game test harness. Each test builds a fresh Game, which is
 * disposed by using, then clicks named GUI controls, sends keys and advances frames through
 * Engine. It asserts on Manager's static state, the drawn GUI lines, the scene objects and the
 * prefs file. Game can be seeded with prefs entries and a locale string, and Restart reloads from
 * the saved prefs, which is how persistence is checked.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void StartShowsTheTitleOfTheFirstEnabledStage()
	{
		// With no locale argument the game runs in English, and the six loaded stages leave Ramen
		// out, so index 0 is the Don stage whose title art is checked below.
		using var g = new Game();
		Assert.Equal("en", Singleton.language);
		Assert.Equal(6, Manager.stageNum);
		Assert.DoesNotContain(Manager.arrStageData, s => s.stageName == StageName.Ramen);
		Assert.Equal(GameMode.Title, Manager.vmode);
		Assert.True(g.Printed.Contains("log: Load Data!!"), g.Printed);
		Assert.True(((AudioSource)Game.Find("bgmTitle").GetComponent(typeof(AudioSource))).isPlaying);
		Assert.Contains(Engine.Objects(), l => l.StartsWith("  Don.TitleAcce"));
		foreach (var line in new[] { "Button [Infomation]", "Button [Config]", "Button [wpGet1_en]", "Button [Ranking]", "Button [Twitter]", "Button [FaceBook]",
			"Box [MainTitle] <Don.txMainTitle_en>", "Box [Title_StageNo] \"STAGE 1\"", "Box [Title_StageNo] \"Ver 1.0\"", "Button [StageChangeL]", "Button [StageChangeR]",
			"Box [thumbIdx] <Don.thumbImages>", "Box [thumbIdx] <Curry.thumbImage>", "Button [Play_en]", "Button [HowTo_en]" })
			Assert.True(g.Shows(line), line);
		// The fade overlay starts nearly opaque and must reach zero after Engine.Wait(4), and the
		// engine must have counted no errors during startup.
		Assert.True(g.Shows("DrawTexture <fadeOutTexture> = alpha 0.99"));
		Engine.Wait(4);
		Assert.True(g.Shows("DrawTexture <fadeOutTexture> = alpha 0.00"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void StageArrowsWrapAroundAndEverythingFollows()
	{
		using var g = new Game();
		// Stage indices wrap. With six stages, left from index 0 goes to 5, shown as "STAGE 6",
		// and the title art, thumbnail and title object all switch to Pizza while every Don object
		// is gone; right from 5 wraps back to 0.
		g.Click("StageChangeL");
		Engine.Frame();
		Assert.Equal(5, Manager.curStageNo);
		Assert.True(g.Shows("Box [Title_StageNo] \"STAGE 6\""));
		Assert.True(g.Shows("Box [MainTitle] <Pizza.txMainTitle_en>"));
		Assert.True(g.Shows("Box [thumbIdx] <Pizza.thumbImages>"));
		Assert.Contains(Engine.Objects(), l => l.StartsWith("  Pizza.TitleAcce"));
		Assert.DoesNotContain(Engine.Objects(), l => l.StartsWith("  Don."));
		g.Click("StageChangeR");
		Engine.Frame();
		Assert.Equal(0, Manager.curStageNo);
		Assert.True(g.Shows("Box [Title_StageNo] \"STAGE 1\""));
	}

	[Fact]
	public void SettingsAreSavedAndComeBackAfterARestart()
	{
		using var g = new Game();
		g.Click("Config");
		// The quality toolbar opens on index 1, the high setting. The slider value 0.8 reaches
		// AudioListener.volume right away, and picking low makes the stage's bullet prefab the low
		// variant.
		Assert.True(g.Shows("Toolbar [ToolBar] \"txConfigLow | txConfigHigh\" = 1"));
		g.Click("Slider", "0.8");
		g.Click("txConfigL");
		g.Click("txConfigLow");
		Assert.Equal(0.8f, AudioListener.volume);
		g.Click("Close");
		Assert.Equal(GameMode.Title, Manager.vmode);
		Assert.Same(Manager.curStageData.prefabBulletLow[0], Manager.curStageData.prefabBullet[0]);
		// Restart reloads from prefs, so volume 0.8, nextPosition 0, piyoQuality 0 and the low
		// bullet prefab must all survive it.
		g.Restart();
		Assert.Equal((0.8f, 0, 0), (Manager.volume, MianGUI.nextPosition, Manager.piyoQuality));
		Assert.Equal(0.8f, AudioListener.volume);
		Assert.Same(Manager.curStageData.prefabBulletLow[1], Manager.curStageData.prefabBullet[1]);
	}

	[Fact]
	public void InformationOpensTheInfoBannerAndCloses()
	{
		using var g = new Game();
		g.Click("Infomation");
		Engine.Frame();
		// Opening the info screen removes the TitlePiyo object and closing it brings it back; the
		// banner click is checked only through the printed open-URL line.
		Assert.True(g.Shows("Box <txInfomation1>") && g.Shows("Button <txBanner_info>"));
		Assert.Null(Game.Find("TitlePiyo"));
		g.Click("txBanner_info");
		Assert.Contains("open URL: http://www.samplegame.example", g.Printed);
		g.Click("Close");
		Assert.Equal(GameMode.Title, Manager.vmode);
		Assert.NotNull(Game.Find("TitlePiyo"));
	}

	[Fact]
	public void HowToShowsTheSevenPagesOfTheLanguage()
	{
		using var g = new Game();
		g.Click("HowTo_en");
		Engine.Frame();
		// The English how-to has seven page textures, txHowTo_en1 to txHowTo_en7, drawn alongside
		// two piyo textures.
		for (int i = 1; i <= 7; i++) Assert.True(g.Shows("Box <txHowTo_en" + i + ">"));
		Assert.True(g.Shows("Box <txHowTo_piyo1>") && g.Shows("Box <txHowTo_piyo2>"));
		g.Click("Close");
		Assert.Equal(GameMode.Title, Manager.vmode);
	}

	[Fact]
	public void RankingFromTheTitleShowsTheTenScoresCrownsAndSeals()
	{
		// Four Don scores are seeded under stage-name keys. The top three, 70, 20 and 5, get
		// crowns and the seals en3, en1 and en0; rank 4 shows its plain No.4 label; and empty
		// ranks are still drawn down to No.10.
		using var g = new Game(prefs: new[] { "highScoreSDonNo0=70", "highScoreSDonNo1=20", "highScoreSDonNo2=5", "highScoreSDonNo3=4" });
		g.Click("Ranking");
		Engine.Frame();
		foreach (var line in new[] { "Box [Ranking_Title] \"STAGE 1\"", "Box [Ranking_Crown] <txCrown1>", "Box [Ranking_ScoreM] \"70\"", "Box [seal_small] <Don.seal_s_en3>",
			"Box [Ranking_Crown] <txCrown2>", "Box [seal_small] <Don.seal_s_en1>", "Box [Ranking_Crown] <txCrown3>", "Box [seal_small] <Don.seal_s_en0>",
			"Box [Ranking_FontNo] \"No.4\"", "Box [Ranking_ScoreS] \"4\"", "Box [Ranking_FontNo] \"No.10\"" })
			Assert.True(g.Shows(line), line);
		Assert.Equal(3, Engine.DrawList().Count(l => l.Contains("[seal_small]")));
		Engine.Key(KeyCode.Escape);
		Assert.Equal(GameMode.Title, Manager.vmode);
	}

	[Fact]
	public void SavedDataReadsTheOldKeysKeepsPointsAndOwnedWallpapersAndDeletes()
	{
		// Old-style keys are seeded: the unnumbered highScore lands in stage 0 and the numbered S1
		// key in stage 1. For stage 2 slot 1, the value 4 from the stage-name key is what loads,
		// not the 3 from the numbered key.
		using var g = new Game(prefs: new[] { "highScore=7", "highScoreS1No0=9", "highScoreS2No1=3", "highScoreSKyuuNo1=4", "wpPointDon=12", "wp1isGet=1" });
		var stages = Manager.arrStageData;
		Assert.Equal((7, 9, 4), (stages[0].highScore[0], stages[1].highScore[0], stages[2].highScore[1]));
		Assert.Equal(12, stages[0].wpPoint);
		Assert.True(wpManager.arrWpData.Single(w => w.wpname == "wp1").isGet);
		// Save writes the name-based keys, so the migrated 7 and 9 reappear as Don and Curry
		// entries. After Delete and Restart, the scores, points and owned wallpapers are back to
		// zero or unowned.
		SaveData.Save();
		var saved = File.ReadAllText(Engine.PrefsFile);
		Assert.Contains("highScoreSDonNo0=7", saved);
		Assert.Contains("highScoreSCurryNo0=9", saved);
		SaveData.Delete();
		g.Restart();
		Assert.Equal(0, Manager.arrStageData[1].highScore[0]);
		Assert.Equal(0, Manager.arrStageData[0].wpPoint);
		Assert.False(wpManager.arrWpData.Single(w => w.wpname == "wp1").isGet);
	}

	[Fact]
	public void SeasonKeepsOnlyTheObjectsAndMusicOfTodaysSeason()
	{
		// Under a culture whose dates are day first, the season's dates still parse as month/day.
		var culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		// The culture is restored in finally so that later tests in the same process keep their
		// own culture.
		try
		{
			using var g = new Game();
			var today = DateTime.Today;
			// From 20 November to the end of the year, the Christmas tree and each stage's
			// bgmXmas_ track are expected. On any other day, the spring flowers are expected and
			// no Christmas track.
			bool xmas = today >= new DateTime(today.Year, 11, 20);
			Assert.Equal(0, Engine.Errors);
			Assert.Equal(xmas, Game.Find("XmasTree") != null);
			Assert.Equal(!xmas, Game.Find("SpringFlowers") != null);
			Assert.All(Manager.arrStageData, s => Assert.Equal(xmas, (bool)s.bgmMain && s.bgmMain.name == "bgmXmas_" + s.stageName));
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void JapaneseUsesTheJapaneseTexturesSealsAndBanners()
	{
		// The locale string selects Japanese. Japanese controls drop the _en suffix, so the
		// buttons are clicked as wpGet1, Play and HowTo.
		using var g = new Game("ja_JP.UTF-8");
		Assert.Equal("ja", Singleton.language);
		Assert.True(g.Shows("Box [MainTitle] <Don.txMainTitle_ja>") && g.Shows("Button [wpGet1]") && g.Shows("Button [Play]"));
		Assert.Equal("Don.seal_ja2", Manager.curStageData.seal[2].name);
		Assert.Equal("Don称号2", Manager.curStageData.seal_tw[2]);
		Assert.Equal("Don.seal_s_ja2", Manager.curStageData.seal_s[2].name);
		Assert.Equal(new[] { "banner_ja_both", "banner_ja_android" }, Banners());
		g.Click("HowTo");
		Assert.True(g.Shows("Box <txHowTo_ja7>"));
		g.Click("Close");
		g.Click("Play");
		Assert.True(g.Shows("Box <txSwipeToRotate_ja>"));
	}

	/// <summary>
	/// Lists the banner texture names in arrBanner's order, casting each element to bannerData.
	/// </summary>
	static string[] Banners() => Enumerable.Range(0, MianGUI.arrBanner.length).Select(i => ((bannerData)MianGUI.arrBanner[i]).txBanner.name).ToArray();

	[Fact]
	public void BannersAreFilteredByStateDatesAndPlatform()
	{
		using var g = new Game();
		Assert.Equal(new[] { "banner_en_both", "banner_en_android" }, Banners());
		// Changing the platform does not refilter the banners by itself. initBanner must run
		// again, and then the android banner is replaced by the iOS one.
		Application.platform = RuntimePlatform.IPhonePlayer;
		((MianGUI)Game.Find("Main Camera").GetComponent(typeof(MianGUI))).initBanner();
		Assert.Equal(new[] { "banner_en_both", "banner_en_ios" }, Banners());
	}

	[Fact]
	public void IsInTimeTakesBothBoundsInclusiveAndEmptyAsNone()
	{
		// Dates are formatted as yyyy/MM/dd, and both bounds are inclusive. An empty bound means
		// no limit on that side, while a start of tomorrow or an end of yesterday puts today out
		// of range.
		string day(int d) => DateTime.Today.AddDays(d).ToString("yyyy/MM/dd");
		Assert.True(Comm.isInTime(day(0), day(0)));
		Assert.True(Comm.isInTime("", ""));
		Assert.False(Comm.isInTime(day(1), ""));
		Assert.False(Comm.isInTime("", day(-1)));
	}

	[Fact]
	public void BackKeyLeavesEachTitleScreenAndQuitsFromTheTitle()
	{
		// Escape from each title sub-screen returns to the title without quitting, and by the end
		// of the loop the save log line has been printed.
		using var g = new Game();
		foreach (var screen in new[] { "Infomation", "Config", "HowTo_en", "Ranking", "wpGet1_en" })
		{
			g.Click(screen);
			Assert.NotEqual(GameMode.Title, Manager.vmode);
			Engine.Key(KeyCode.Escape);
			Assert.Equal(GameMode.Title, Manager.vmode);
			Assert.False(Engine.Quit, screen);
		}
		Assert.Contains("log: Save Data!!", g.Printed);
		g.Click("wpGet1_en");
		g.Click("wp4.img");
		// From a wallpaper's detail view, Escape goes back one level to the list rather than to
		// the title; a second Escape then leaves the wallpaper screen.
		Engine.Key(KeyCode.Escape);
		Assert.Equal((GameMode.WallPaper, wpmode.List), (Manager.vmode, WallPaperGui.vmode));
		Engine.Key(KeyCode.Escape);
		g.Click("Play_en");
		// During play, Escape returns to the title and removes the Don clone. Only an Escape on
		// the title itself sets Engine.Quit.
		Engine.Key(KeyCode.Escape);
		Assert.Equal(GameMode.Title, Manager.vmode);
		Assert.Null(Game.Find("Don(Clone)"));
		Engine.Key(KeyCode.Escape);
		Assert.True(Engine.Quit);
	}
}
