using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	/// <summary>
	/// True from 20 November to the end of the year by the machine's clock; the curry stage's music
	/// and pitch expectations switch on it.
	/// </summary>
	static bool Xmas => DateTime.Today >= new DateTime(DateTime.Today.Year, 11, 20);
	/// <summary>
	/// The Manager component on the current scene's Main Camera object; it belongs to whichever
	/// Game was built last.
	/// </summary>
	static Manager Mgr => (Manager)Game.Find("Main Camera").GetComponent(typeof(Manager));
	static AudioSource Sound(string name) => (AudioSource)Engine.Find(name).GetComponent(typeof(AudioSource));

	/// <summary>The title, the stage that many steps to the right, Play and (unless told not to) Start.</summary>
	static Game Round(int stage = 0, bool start = true, string[] prefs = null)
	{
		var g = new Game(prefs: prefs);
		// In these tests stage 0 shows Don objects, 1 Curry, 3 Tako, 4 Cake and 5 Pizza.
		for (int i = 0; i < stage; i++) g.Click("StageChangeR");
		g.Click("Play_en");
		if (start) g.Click("Start");
		return g;
	}

	/// <summary>
	/// Taps the same point once per shot; a tap at (320, 350) launches nothing, as
	/// AShotLaunchesAChickFromTheGunTowardTheTap checks.
	/// </summary>
	static void Shoot(int n) { for (int i = 0; i < n; i++) Engine.Tap(320, 900); }
	/// <summary>
	/// Each call is one floor contact with a chick clone, and the tests count each as one more
	/// fall.
	/// </summary>
	static void Fall(int n) { for (int i = 0; i < n; i++) Engine.Trigger("Floor", "Piyo(Clone)"); }

	static void GiveUp(Game g)
	{
		g.Click("Stop");
		g.Click("GiveUp");
		// A little over the three seconds that the time limit test shows between Waiting and
		// GameOver.
		Engine.Wait(3.1f);
	}

	/// <summary>
	/// Skips to the line starting with the name, then takes the following lines that start with two
	/// spaces, whatever their depth.
	/// </summary>
	static string[] Children(string name) => Engine.Objects().SkipWhile(l => !l.StartsWith(name + " ")).Skip(1).TakeWhile(l => l.StartsWith("  ")).ToArray();

	[Fact]
	public void PlayLoadsTheStageAndShowsThePrepareScreen()
	{
		using var g = Round(start: false);
		Assert.Equal(GameMode.Prepare, Manager.vmode);
		Assert.Contains("log: Save Data!!", g.Printed);
		Assert.Contains("sound: stop bgmTitle", g.Printed);
		Assert.NotNull(Game.Find("Don(Clone)/Futa"));
		Assert.NotNull(Game.Find("ShowOnPrepare"));
		Assert.Null(Game.Find("HideOnPrepare"));
		Assert.Null(Game.Find("TitlePiyo"));
		Assert.True(g.Shows("Button [Close]") && g.Shows("Button [Start]") && g.Shows("Box <txSwipeToRotate_en>"));
		// Samples 40 frames; the hint must be both shown and hidden among them, which proves it
		// blinks without fixing its period.
		var tap = Enumerable.Range(0, 40).Select(_ => { Engine.Frame(); return g.Shows("Box [TapToStart] <txTapToStart>"); }).ToList();
		Assert.Contains(true, tap);
		Assert.Contains(false, tap);
		Assert.False(g.Shows("Box [LimitTime_en] \"1\""));
		// The new Game resets the engine, so cake.Shows reads the stage 4 scene; only that stage
		// draws the limit box.
		using var cake = Round(4, false);
		Assert.True(cake.Shows("Box [LimitTime_en] \"1\""));
	}

	[Fact]
	public void ClosingPrepareUnloadsAndGoesBackToTheTitleAfterTheInterstitial()
	{
		using var g = Round(start: false);
		g.Click("Close");
		Assert.Null(Game.Find("Don(Clone)"));
		Assert.True(g.Shows("Label [wpFontS] \"Now Loading...\""));
		Assert.Contains("AdManager: interstitial open", g.Printed);
		Engine.Wait(1.1f);
		Assert.Equal(GameMode.Title, Manager.vmode);
		Assert.NotNull(Game.Find("TitlePiyo"));
		Assert.True(Sound("bgmTitle").isPlaying);
	}

	[Fact]
	public void StartOpensTheLidResetsTheCountersAndShowsTheHud()
	{
		using var g = Round();
		Assert.Contains("sound: play sndWhistleS", g.Printed);
		Assert.Equal((0, 0, 0), (Manager.piyoNum, Manager.piyoFallNum, Manager.score));
		Assert.NotNull(Game.Find("Don(Clone)/Futa"));
		Assert.NotNull(Game.Find("ShowOnStart"));
		Assert.Null(Game.Find("HideOnStart"));
		foreach (var line in new[] { "Box [MiniPiyo] <txFalledPiyos0>", "Label [Score_M] \"0\"", "Box [BigPiyo] <txNext1>", "Button [Stop]" })
			Assert.True(g.Shows(line), line);
		Engine.Wait(1.1f);
		Assert.Null(Game.Find("Don(Clone)/Futa"));
		Assert.True(Manager.curStageData.bgmMain.isPlaying);
		using var kyuu = Round(2);
		Assert.Contains("sound: play sndChaim", kyuu.Printed);
		using var curry = Round(1);
		var bgm = Sound(Xmas ? "bgmXmas_Curry" : "bgmMain");
		Assert.True(bgm.isPlaying);
		Assert.Equal(Xmas ? 1f : 1.2f, bgm.pitch);
	}

	[Fact]
	public void AShotLaunchesAChickFromTheGunTowardTheTap()
	{
		using var g = Round();
		Engine.Tap(320, 350);
		Assert.Null(Game.Find("Piyo(Clone)"));
		Engine.Tap(100, 900);
		Assert.Contains("sound: play sndPiyo", g.Printed);
		var chick = Game.Find("Piyo(Clone)");
		var gun = Game.Find("Gun").transform.position;
		// The gun height: 2.53 - 0.4 * 60 / 576 = 2.53 - 0.0417, about 2.4883, compared to three
		// decimals.
		Assert.Equal(2.53f - 0.4f * 60 / 576, gun.y, 3);
		Assert.Equal(gun, chick.transform.position);
		var v = chick.rigidbody.velocity;
		// A tap left of centre gives negative x and positive z, with a vertical speed of 2.4.
		Assert.True(v.x < 0 && v.z > 0 && Math.Abs(v.y - 2.4f) < 1e-4);
		Assert.Equal(1, Manager.piyoNum);
	}

	[Fact]
	public void OrangeChicksComeAtTheStageNumbersAndTheCountCycles()
	{
		using var g = Round();
		// On stage 0 the fifth shot is orange and ten shots give two oranges, so the cycle is
		// five. On curry, 16 shots give three and 20 give four.
		Shoot(4);
		Assert.True(Manager.isNextOrange);
		Engine.Frame();
		Assert.True(g.Shows("Box [BigPiyo] <txNext2>"));
		Shoot(1);
		Assert.NotNull(Game.Find("Piyo2(Clone)"));
		Shoot(5);
		Assert.Equal(2, Game.Count("Piyo2(Clone)"));
		using var curry = Round(1);
		Shoot(16);
		Assert.Equal(3, Game.Count("Piyo2(Clone)"));
		Shoot(4);
		Assert.Equal(4, Game.Count("Piyo2(Clone)"));
		using var cake = Round(4);
		Shoot(5);
		var orange = Game.Find("Piyo2(Clone)");
		Assert.NotNull(orange.transform.Find("Cake.SpAcce3"));
		Assert.Equal(2.4f, orange.rigidbody.velocity.y, 3);
		Engine.Trigger("Floor", "Piyo2(Clone)");
		Assert.Equal(1, Manager.piyoFallNum);
		// Errors logged through Engine.Error, such as a SendMessage without a receiver, must stay
		// at zero.
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void AccessoriesFollowTheStageTheCountAndTheQuality()
	{
		// A fixed seed makes the random accessory choice the same on every run.
		UnityEngine.Random.source = new System.Random(1);
		using var g = Round(1);
		Shoot(6);
		// Accessories are listed two spaces in, under the chick that wears them, and the first
		// word of each line is the name.
		var worn = Engine.Objects().Where(l => l.StartsWith("  Curry.")).Select(l => l.Trim().Split(' ')[0]).ToList();
		Assert.Equal("Curry.SpAcce1(Clone)", worn[0]);
		Assert.StartsWith("Curry.SubAcce", worn[1]);
		Assert.Equal("Curry.SpAcce2(Clone)", worn.Last());
		using var don = Round();
		Shoot(60);
		// Sixty shots on stage 0 bring the accessory for the current month, so this follows the
		// machine's clock.
		Assert.Contains(Engine.Objects(), l => l.StartsWith("  MonthAcce" + DateTime.Now.Month + "(Clone)"));
		Assert.Contains(Engine.Objects(), l => l.StartsWith("  Don.Acce"));
		// With piyoQuality 0 saved, three curry shots give only the low accessory, and no sub or
		// month one.
		using var low = Round(1, prefs: new[] { "piyoQuality=0" });
		Shoot(3);
		Assert.Equal(new[] { "Curry.SpAcceLow1(Clone)" }, Engine.Objects().Where(l => l.StartsWith("  Curry.") || l.StartsWith("  Month")).Select(l => l.Trim().Split(' ')[0]));
	}

	[Fact]
	public void DraggingTheBottomTurnsTheCameraAroundTheTarget()
	{
		using var g = Round();
		var cam = Game.Find("Main Camera").transform;
		var before = cam.position;
		Engine.Drag(100, 100, 300, 100);
		// The distance from the vertical axis; the drag must keep it while it moves the camera
		// sideways.
		float radius(Vector3 p) => (float)Math.Sqrt(p.x * p.x + p.z * p.z);
		Assert.Equal(radius(before), radius(cam.position), 3);
		Assert.NotEqual(before.x, cam.position.x, 2);
		var look = (Game.Find("Target").transform.position - cam.position).normalized;
		var forward = cam.rotation * new Vector3(0, 0, 1);
		// The camera's forward direction, its rotation applied to +z, must point at Target within
		// 0.001.
		Assert.Equal(0, (look - forward).magnitude, 3);
		GiveUp(g);
		before = cam.position;
		Engine.Drag(300, 100, 100, 100);
		Assert.NotEqual(before.x, cam.position.x, 2);
	}

	[Fact]
	public void FallsAreCountedWithAWhistleSpeedTheMusicUpAndEndTheRoundAtTen()
	{
		using var g = Round();
		Shoot(12);
		// A KillZone contact removes one of the twelve chicks without counting a fall, which
		// leaves 11.
		Engine.Trigger("KillZone", "Piyo(Clone)");
		Assert.Equal((11, 0), (Game.Count("Piyo(Clone)") + Game.Count("Piyo2(Clone)"), Manager.piyoFallNum));
		Fall(7);
		Assert.Contains("sound: play sndWhistleS", g.Printed);
		// Seven falls leave the pitch at 1 and the eighth raises it to 1.2. The tenth, the Piyo2
		// contact, ends the round with the long whistle.
		Assert.Equal(1f, Manager.curStageData.bgmMain.pitch);
		Fall(1);
		Assert.Equal(1.2f, Manager.curStageData.bgmMain.pitch);
		Fall(1);
		Engine.Trigger("Floor", "Piyo2(Clone)");
		Assert.Equal(GameMode.Waiting, Manager.vmode);
		Assert.Contains("sound: play sndWhistleL", g.Printed);
		Assert.Equal(1, Game.Count("Piyo2(Clone)"));
		using var shared = Round(start: false);
		// With the stage's music set to null before Start, eight falls leave the scene's bgmMain
		// at pitch 1.4.
		Manager.curStageData.bgmMain = null;
		shared.Click("Start");
		Shoot(9);
		Fall(8);
		Assert.Equal(1.4f, Sound("bgmMain").pitch);
	}

	[Fact]
	public void GiveUpEndsTheRoundAndTheTimeLimitCountsDown()
	{
		using var g = new Game(prefs: new[] { "nextPosition=0" });
		g.Click("Play_en");
		g.Click("Start");
		g.Click("Stop");
		// Close2 on the pause screen is drawn clicked, and a frame later Stop shows again.
		g.Click("Close2");
		Assert.True(g.Shows("Button [Close2] = clicked"));
		Engine.Frame();
		Assert.True(g.Shows("Button [Stop]"));
		GiveUp(g);
		Assert.Equal(GameMode.GameOver, Manager.vmode);
		using var cake = Round(4);
		// On stage 4 the box reads 1:01 after 29.5 s. After 60.6 s more the round is Waiting, and
		// 3 s after that it is GameOver.
		Engine.Wait(29.5f);
		Assert.True(cake.Shows("Box [LimitTime] \"1:01\""));
		Engine.Wait(60.6f);
		Assert.Equal(GameMode.Waiting, Manager.vmode);
		Engine.Wait(3);
		Assert.Equal(GameMode.GameOver, Manager.vmode);
	}

	[Fact]
	public void TheResultsShowScoreRankSealPointsAndBannerAndAreSaved()
	{
		using var g = Round(prefs: new[] { "highScoreSDonNo0=2" });
		Singleton.isEnableGameCenter = false;
		Engine.Wait(8.4f);
		// The score is 13 shots minus one fall, 12. It beats the saved best of 2, so it takes
		// first place (crown 1) and pushes 2 down.
		Shoot(13);
		Fall(1);
		GiveUp(g);
		Assert.Equal(12, Manager.score);
		Assert.Equal(new[] { 12, 2, 0 }, Manager.curStageData.highScore.Take(3));
		Assert.Equal(1, Manager.crownNo);
		Assert.Contains("Game Center: board 1 got 12", g.Printed);
		// The 17 points are the score 12 plus a bonus of 5, drawn as 12, 5 and 17.
		Assert.Equal(17, Manager.curStageData.wpPoint);
		Assert.Contains("highScoreSDonNo0=12", File.ReadAllText(Engine.PrefsFile));
		Assert.Contains("sound: play sndCongraturation", g.Printed);
		Assert.DoesNotContain("sndTsuzumi", g.Printed);
		foreach (var line in new[] { "Box [Score] \"12\"", "Box [HighScore] \"12\"", "Label [wpFontM2] \"12\"", "Label [wpFontM2] \"5\"", "Label [wpFontM] \"17\"", "Button <banner_en_both>" })
			Assert.True(g.Shows(line) || g.Shows(line.Replace("both", "android")), line);
		// The seal stays hidden until a second later, when sndTsuzumi plays and it is drawn at
		// full alpha.
		Assert.False(g.Shows("DrawTexture <Don.seal_en1> = alpha 1.00"));
		Engine.Wait(1);
		Assert.Contains("sound: play sndTsuzumi", g.Printed);
		Assert.True(g.Shows("DrawTexture <Don.seal_en1> = alpha 1.00"));
		var crown = Enumerable.Range(0, 40).Select(_ => { Engine.Frame(); return g.Shows("DrawTexture <txCrown1> = alpha 1.00"); }).ToList();
		Assert.Contains(true, crown);
		Assert.Contains(false, crown);
		g.Click("banner_en_both");
		g.Click("banner_en_android");
		Assert.Contains("open URL: http://banner.example/banner_en_", g.Printed);
		g.Click("Ranking");
		var rank = Enumerable.Range(0, 40).Select(_ => { Engine.Frame(); return g.Shows("Box [Ranking_Crown] <txCrown1>"); }).ToList();
		Assert.Contains(true, rank);
		Assert.Contains(false, rank);
		g.Click("Close");
		Assert.Equal(GameMode.GameOver, Manager.vmode);
	}

	[Fact]
	public void TheScoreTableKeepsTheTenBestAndTheSealsAddTheirBonus()
	{
		var table = "50 40 30 20 10 9 8 7 6 5".Split(' ').Select((s, i) => "highScoreSDonNo" + i + "=" + s).ToArray();
		using var g = Round(prefs: table);
		// Each case is score, expected crown (the place in the table, 0 outside it), seal and
		// points. 25 lands fourth, between 30 and 20; 3 misses the ten. The table ends with the
		// ten best, dropping 7, 6 and 5.
		foreach (var (score, crown, seal, points) in new[] { (25, 4, 1, 30), (3, 0, 0, 3), (60, 1, 2, 70), (10000, 1, 0, 0) })
		{
			Manager.piyoNum = score;
			Manager.piyoFallNum = 0;
			Manager.curStageData.wpPoint = 0;
			// Starts the GameOver coroutine directly instead of playing a round, then waits it
			// out; wpPoint is zeroed first, so each case's points stand alone.
			Mgr.StartCoroutine(Mgr.GameOver());
			Engine.Wait(3.1f);
			Assert.Equal((crown, seal, points), (Manager.crownNo, MianGUI.sealNo, Manager.curStageData.wpPoint));
		}
		Assert.Equal(new[] { 10000, 60, 50, 40, 30, 25, 20, 10, 9, 8 }, Manager.curStageData.highScore);
	}

	[Fact]
	public void AfterTheRoundRetryHideAndTitle()
	{
		using var g = Round();
		Shoot(3);
		GiveUp(g);
		// After the first Hide the HUD score reads 3; after the second the mode is still GameOver.
		g.Click("Hide");
		Engine.Frame();
		Assert.True(g.Shows("Label [Score_M] \"3\""));
		g.Click("Hide");
		Assert.Equal(GameMode.GameOver, Manager.vmode);
		// Retry goes back to Prepare on the same stage; the chicks are removed but Don(Clone)
		// stays.
		g.Click("Retry");
		Assert.Equal(GameMode.Prepare, Manager.vmode);
		Assert.Null(Game.Find("Piyo(Clone)"));
		Assert.NotNull(Game.Find("Don(Clone)"));
		g.Click("Start");
		GiveUp(g);
		g.Click("Title");
		Assert.Null(Game.Find("Don(Clone)"));
		Assert.True(g.Shows("Label [wpFontS] \"Now Loading...\""));
		Engine.Wait(1.1f);
		Assert.Equal(GameMode.Title, Manager.vmode);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void TheBombBlowsTheChicksUpAndDropsCrownsAndABigChick()
	{
		using var g = Round(5);
		Shoot(33);
		// One contact with a pizza piece gives the round a FixedJoint, so the bomb has a joint to
		// remove.
		Engine.Trigger("PizzaPiece1/Trigger", "Piyo(Clone)");
		GiveUp(g);
		g.Click("Bomb");
		Assert.Contains("sound: play sndBomb", g.Printed);
		Assert.NotNull(Game.Find("BombParticle(Clone)"));
		Assert.DoesNotContain(Engine.Objects(), l => l.Contains("FixedJoint"));
		// The bomb adds 800 to the launch speed of 2.4.
		Assert.Equal(2.4f + 800, Game.Find("Piyo(Clone)").rigidbody.velocity.y, 3);
		Engine.Frame();
		Assert.False(g.Shows("Button [Bomb]"));
		Engine.Wait(2);
		Assert.Equal(13, Game.Count("CrownPiyo1(Clone)"));
		Engine.Wait(1.4f);
		Assert.Contains("sound: play sndSword1", g.Printed);
		Engine.Wait(2.7f);
		// After 33 shots, the first of the codes below, a big chick wearing BombAcce1 drops,
		// scaled 3.6 with mass 800.
		var big = Game.Find("Piyo(Clone)/BombAcce1(Clone)").transform.parent;
		Assert.Equal((3.6f, 800f), (big.localScale.x, big.rigidbody.mass));
	}

	[Fact]
	public void OnlyTheScoreCodesDropABigChickWithTheirAccessory()
	{
		using var g = Round();
		GiveUp(g);
		var codes = new[] { 33, 44, 55, 66, 77, 88, 99, 111 };
		Manager.crownNo = 0;
		// The i-th code drops a chick scaled 3.6 + 0.2 i wearing BombAcce i+1; for example 111,
		// index 7, gives 5.0 and BombAcce8. 34 is not a code and drops none.
		foreach (var code in codes.Append(34))
		{
			// Clears the chicks first, so Find sees only this code's big chick.
			Mgr.CleanupPiyo();
			Mgr.StartCoroutine(Mgr.fallBigPiyo(code));
			Engine.Wait(4.1f);
			int i = Array.IndexOf(codes, code);
			var big = Game.Find("Piyo(Clone)");
			Assert.Equal(i >= 0, big != null);
			if (big) Assert.Equal((3.6f + 0.2f * i, "BombAcce" + (i + 1) + "(Clone)"), (big.transform.localScale.x, Children("Piyo(Clone)").Last().Trim().Split(' ')[0]));
		}
	}

	[Fact]
	public void SharingOpensTheTweetAndSharerAndTheBoardShowsOnceSignedIn()
	{
		using var g = new Game();
		Singleton.isEnableGameCenter = false;
		g.Click("Twitter");
		// The texts are URL-escaped, with spaces as + and ':' as %3A.
		Assert.Contains("open URL: http://twitter.com/intent/tweet?text=Android+APP+", g.Printed);
		g.Click("FaceBook");
		Assert.Contains("open URL: http://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2Fwww.samplegame.example", g.Printed);
		Assert.False(g.Shows("Button [GameCenter]"));
		Engine.Wait(8.3f);
		Assert.True(g.Shows("Button [GameCenter]"));
		g.Click("GameCenter");
		Assert.Contains("Game Center: board 1", g.Printed);
		g.Click("Play_en");
		g.Click("Start");
		Shoot(3);
		GiveUp(g);
		g.Click("Twitter");
		Assert.Contains("My+Score%3A3+Level%3ADon+level+0+%23Don_en", g.Printed);
	}

	[Fact]
	public void TakoPiecesBobInTurnsOfTwoAmplitudesButNotInPrepare()
	{
		using var g = Round(3, false);
		var piece = Game.Find("Tako(Clone)/TakoPiece1").transform;
		float rest = piece.position.y;
		Engine.Wait(1);
		Assert.Equal(rest, piece.position.y);
		g.Click("Start");
		// Over 144 frames, the first 72 peak 1.0 above rest and the next 72 peak 1.2.
		var ys = Enumerable.Range(0, 144).Select(_ => { Engine.Frame(); return piece.position.y - rest; }).ToList();
		Assert.Equal(1.0f, ys.Take(72).Max(), 3);
		Assert.Equal(1.2f, ys.Skip(72).Max(), 3);
		GiveUp(g);
		g.Click("Retry");
		Assert.Equal(rest, piece.position.y, 3);
	}

	[Fact]
	public void PizzaPiecesCatchChicksAndRiseUpToThreeByShuffledHeights()
	{
		// Seed 3 makes the shuffled rise heights differ from the order 0.3, 0.5, 0.7, as checked
		// below.
		UnityEngine.Random.source = new System.Random(3);
		using var g = Round(5);
		Shoot(1);
		// Four pieces are hit but only three rise. The fourth keeps its base height 0.5, and the
		// three rises, sorted, lie within 0.051 above 0.3, 0.5 and 0.7.
		for (int i = 1; i <= 4; i++) Engine.Trigger("PizzaPiece" + i + "/Trigger", "Piyo(Clone)");
		Engine.Wait(1);
		Assert.Equal(3, Engine.Objects().Count(l => l.TrimStart().StartsWith("pizza_Orange")));
		var rises = Enumerable.Range(1, 4).Select(i => Game.Find("Pizza(Clone)/PizzaPiece" + i).transform.position.y - 0.5f).ToArray();
		Assert.Equal(0, rises[3]);
		Assert.All(rises.Take(3).OrderBy(r => r).Zip(new[] { 0.3f, 0.5f, 0.7f }), p => Assert.InRange(p.First, p.Second, p.Second + 0.051f));
		Assert.NotEqual(new[] { 0.3f, 0.5f, 0.7f }, pizzaManager.pizzaUpHeight);
		// The chick's line splits into four parts on FixedJoint, meaning three joints, one for
		// each risen piece.
		Assert.Equal(4, Engine.Objects().Single(l => l.StartsWith("Piyo(Clone)")).Split("FixedJoint").Length);
		GiveUp(g);
		g.Click("Retry");
		Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(0.5f, Game.Find("Pizza(Clone)/PizzaPiece" + i).transform.position.y, 3));
		Assert.DoesNotContain(Engine.Objects(), l => l.Contains("pizza_Orange"));
	}

	[Fact]
	public void TheCurryBodyWeldsChicksOnlyInARound()
	{
		using var g = Round(1, false);
		// Shoots through Manager.shoot while still in Prepare, where the curry trigger adds no
		// joint; after Start the same contact welds the chick to CurryBody.
		Mgr.shoot(new Vector3(320, 900, 0));
		Engine.Trigger("CurryBody/CurryTrigger", "Piyo(Clone)");
		Assert.DoesNotContain(Engine.Objects(), l => l.Contains("FixedJoint"));
		g.Click("Start");
		Engine.Trigger("CurryBody/CurryTrigger", "Piyo(Clone)");
		Assert.Contains(Engine.Objects(), l => l.Contains("FixedJoint(to CurryBody)"));
	}
}
