/*
 * Checks the wallpaper screen: buying with per-stage points, the PNG written to persistentDataPath
 * and to the album, and the sort order and paging of wpManager.arrWpData. It also calls
 * isPointEnough and reducePoint directly on hand-built cost lists. Gui fetches the live
 * WallPaperGui component from the scene, so it is only usable once a Game exists.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WallpaperTests
{
	static WallPaperGui Gui => (WallPaperGui)Game.Find("WallPaperGui").GetComponent(typeof(WallPaperGui));

	[Fact]
	public void AWallpaperIsBoughtWithStagePointsSavedAsPngAndKept()
	{
		// Don starts with 22 points and buying wp4 leaves 21, so wp4 costs one Don point here. The
		// first Get is declined with No, and the final 21 shows that this deducted nothing.
		using var g = new Game(prefs: new[] { "wpPointDon=22", "wpPointCurry=3" });
		g.Click("wpGet1_en");
		Assert.True(g.Shows("Button [wpIndex] <wp4.img>") && g.Shows("Button [wpIndex] <wp2.img>"));
		Assert.True(g.Shows("Label [FontSSSR_G] \"22\""));
		g.Click("wp2.img");
		Engine.Frame();
		Assert.True(g.Shows("Box [GrayBack] <wpTexture_en1>"));
		g.Click("Close");
		g.Click("wp4.img");
		g.Click("Get");
		g.Click("No");
		g.Click("Get");
		g.Click("Yes");
		Assert.Equal(21, Manager.arrStageData[0].wpPoint);
		Assert.True(wpManager.arrWpData[0].isGet);
		var png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "wp4.png"));
		// The file must start with the PNG signature. Bytes 18 and 19 are the low half of the
		// big-endian IHDR width, so the image must be 320 pixels wide.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Assert.Equal(320, png[18] * 256 + png[19]);
		Assert.Equal(png, File.ReadAllBytes(Path.Combine(g.Dir, "album", "wp4.png")));
		g.Click("Close");
		g.Click("wp4.img");
		g.Click("Save");
		g.Click("Yes");
		// One album save comes from the purchase and one from the explicit Save, so there are two
		// log lines.
		Assert.Equal(2, g.Printed.Split("album: saved").Length - 1);
		g.Click("Close");
		g.Click("Close");
		Assert.Equal(GameMode.Title, Manager.vmode);
		g.Restart();
		Assert.True(wpManager.arrWpData[0].isGet);
		Assert.Equal(21, Manager.arrStageData[0].wpPoint);
	}

	[Fact]
	public void WallpapersAreOrderedByPriorityThenKeepTheirOrder()
	{
		using var g = new Game();
		// Six wallpapers sort by priority, with ties keeping their input order. At two per page
		// that gives 3 pages, and the last page shows wp5 with no right arrow. Trimming the list
		// to 5 and to 4 and re-running Awake gives 3 and 2 pages, so a partial page still counts.
		Assert.Equal(new[] { "wp4", "wp2", "wp6", "wp1", "wp3", "wp5" }, wpManager.arrWpData.Select(w => w.wpname));
		Assert.Equal(3, WallPaperGui.totalPage);
		g.Click("wpGet1_en");
		g.Click("ArrowRight");
		g.Click("ArrowRight");
		Engine.Frame();
		Assert.True(g.Shows("Button [wpIndex] <wp5.img>") && !g.Shows("Button [ArrowRight]"));
		foreach (var (count, pages) in new[] { (5, 3), (4, 2) })
		{
			wpManager.arrWpData = wpManager.arrWpData.Take(count).ToArray();
			Gui.Awake();
			Assert.Equal(pages, WallPaperGui.totalPage);
		}
	}

	[Fact]
	public void PointsAreEnoughOnlyWhenEveryStageCoversItsCost()
	{
		using var g = new Game();
		var gui = Gui;
		// The test expects each entry to be checked against its stage's points on its own, not
		// summed. Don's 4 covers both the 4 and the 1, while Curry fails at 1 and passes at 2.
		// Ramen is not loaded, so it fails, and an empty list passes. reducePoint subtracts every
		// entry, so Don goes 4 - 4 - 1 = -1 and Curry goes 2 - 2 = 0.
		var cost = new[] { new pointData { stageName = StageName.Don, point = 4 }, new pointData { stageName = StageName.Curry, point = 2 }, new pointData { stageName = StageName.Don, point = 1 } };
		gui.currentData = new wpData { points = cost };
		Manager.arrStageData[0].wpPoint = 4;
		Manager.arrStageData[1].wpPoint = 1;
		Assert.False(gui.isPointEnough());
		Manager.arrStageData[1].wpPoint = 2;
		Assert.True(gui.isPointEnough());
		gui.currentData.points = new[] { new pointData { stageName = StageName.Ramen, point = 1 } };
		Assert.False(gui.isPointEnough());
		gui.currentData.points = new pointData[0];
		Assert.True(gui.isPointEnough());
		wpManager.reducePoint(cost);
		Assert.Equal((-1, 0), (Manager.arrStageData[0].wpPoint, Manager.arrStageData[1].wpPoint));
	}
}
