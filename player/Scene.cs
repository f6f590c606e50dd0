// The host's part: the game's scene, built in code in the order that the scripts' Awake and Start
// expect (engine scenes are not written). Prefabs sit under an inactive holder, as assets do;
// textures are blank placeholders named after the field they fill.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Holder for every prefab. Build creates it and sets it inactive before the first Prefab call.
	/// Engine's Awake, Start, Update and OnGUI passes skip objects that are not active in the
	/// hierarchy, so scripts on prefabs stay idle while they sit under it. While assets is still
	/// null, Prefab makes active root-level objects instead.
	/// </summary>
	static GameObject assets;

	/// <summary>
	/// Makes a named object and sets a tag only when one is given. A child is first moved to its
	/// parent's position and then parented, so it starts at the parent's place; Piece moves its
	/// objects afterwards.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null)
		{
			g.transform.position = parent.transform.position;
			g.transform.parent = parent.transform;
		}
		return g;
	}

	static T Add<T>(GameObject g) where T : Component => (T)g.AddComponent(typeof(T));
	static GameObject Prefab(string name, string tag = null) => Obj(name, assets, tag);
	/// <summary>
	/// Prefabs numbers from 1 while Texs numbers from 0. Prefabs("Don.Acce", 3) gives Don.Acce1 to
	/// Don.Acce3, and Texs("Don.seal_ja", 4) gives Don.seal_ja0 to Don.seal_ja3.
	/// </summary>
	static GameObject[] Prefabs(string name, int n) => Enumerable.Range(1, n).Select(i => Prefab(name + i)).ToArray();
	static Texture2D Tex(string name, int w = 64, int h = 64) => new Texture2D(w, h) { name = name };
	static Texture2D[] Texs(string name, int n) => Enumerable.Range(0, n).Select(i => Tex(name + i)).ToArray();
	static AudioSource Sound(string name, GameObject parent) => Add<AudioSource>(Obj(name, parent));
	/// <summary>
	/// Writes a field by name, private ones included. A name with no matching field leaves GetField
	/// null, and SetValue then throws a NullReferenceException out of Build.
	/// </summary>
	static void Set(object o, string field, object value) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);

	/// <summary>Every Texture2D field still empty gets a blank texture named prefix + the field's name.</summary>
	static void FillTextures(object o, string prefix = "")
	{
		// DeclaredOnly leaves inherited fields alone, and only fields of exactly Texture2D type
		// count, so arrays are skipped. A field that is already set keeps its value. With the
		// prefix "Don.", a null field f gets a blank 64x64 texture named "Don.f".
		foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			if (f.FieldType == typeof(Texture2D) && f.GetValue(o) == null) f.SetValue(o, Tex(prefix + f.Name));
	}

	/// <summary>
	/// The quality lives only in a child named High or Low. Chick("Piyo", "High") and Chick("Piyo",
	/// "Low") therefore share a name and differ only by that child.
	/// </summary>
	static GameObject Chick(string name, string quality)
	{
		var g = Prefab(name, "Piyo");
		Add<Rigidbody>(g);
		Add<Collider>(g);
		Obj(quality, g);
		return g;
	}

	static GameObject Piece(string name, GameObject parent, float x)
	{
		var g = Obj(name, parent);
		// This is set after Obj has copied the parent's position, so this fixed spot replaces it.
		// Pieces stand at height 0.5 and are spread along X by the number given: 1 to 4 for pizza,
		// 1 to 3 for tako, 0 for the curry body.
		g.transform.position = new Vector3(x, 0.5f, 0);
		Add<Rigidbody>(g);
		return g;
	}

	/// <summary>The stage model that Manager.LoadDon finds under Resources "Don/&lt;StageName&gt;".</summary>
	static void StageModel(StageName n)
	{
		// Every stage model is a prefab named after its stage, with a Futa child. It is registered
		// as "Don/" plus that name, for example "Don/Pizza" or "Don/Tako".
		var root = Prefab(n.ToString());
		Obj("Futa", root);
		// Pizza gets a pizzaManager with four pieces, each carrying a trigger child with
		// pieceTrigger and a pizza_Orange child. Every other stage gets KinectObjects instead.
		if (n == StageName.Pizza)
		{
			var pizza = Add<pizzaManager>(root);
			pizza._pizzaUpHeight = new[] { 0.3f, 0.5f, 0.7f };
			pizza.piece = Enumerable.Range(1, 4).Select(i => Piece("PizzaPiece" + i, root, i)).ToArray();
			foreach (var p in pizza.piece)
			{
				var trigger = Obj("Trigger", p);
				Add<Collider>(trigger).isTrigger = true;
				Add<pieceTrigger>(trigger);
				Obj("pizza_Orange", p);
			}
		}
		else
		{
			var kinect = Add<KinectObjects>(root);
			// Only Tako fills the KinectObjects field objs, through Set, with three pieces that
			// carry Piyo_Tako. Curry instead gets one body whose trigger child carries Piyo2.
			if (n == StageName.Tako)
				Set(kinect, "objs", Enumerable.Range(1, 3).Select(i => { var p = Piece("TakoPiece" + i, root, i); Add<Piyo_Tako>(p); return p; }).ToArray());
			if (n == StageName.Curry)
			{
				var trigger = Obj("CurryTrigger", Piece("CurryBody", root, 0));
				Add<Collider>(trigger).isTrigger = true;
				Add<Piyo2>(trigger);
			}
		}
		Engine.AddAsset("Don/" + n, root);
	}

	/// <summary>
	/// Dates default to empty strings, which bannerData treats as no bound. The url is built from
	/// the banner's name.
	/// </summary>
	static bannerData Banner(string name, bannerpf pf, string sDate = "", string eDate = "", bool disabled = false) =>
		new bannerData { txBanner = Tex(name), url = "http://banner.example/" + name, pf = pf, sDate = sDate, eDate = eDate, isDisable = disabled };

	public static void Build()
	{
		assets = Obj("Assets");
		assets.SetActive(false);

		// 1. Singleton
		Add<Singleton>(Obj("Singleton"));

		// 2. Wallpapers: different priorities (some 0), costs on one or two stages
		var wp = Add<wpManager>(Obj("wpManager"));
		wp._isEnable = true;
		// Each tuple is (priority, points, stage, extra Curry points). (1, 15, Tako, 5) becomes
		// wp6 with priority 1 and points Tako 15 plus Curry 5. (2, 5, Curry, 0) becomes wp2 with
		// Curry 5 only, because a zero fourth item adds nothing.
		var wpCosts = new[] { (0, 10, StageName.Don, 0), (2, 5, StageName.Curry, 0), (0, 20, StageName.Don, 10), (5, 1, StageName.Don, 0), (0, 30, StageName.Kyuu, 0), (1, 15, StageName.Tako, 5) };
		wp._arrWpData = wpCosts.Select((c, i) => new wpData
		{
			wpname = "wp" + (i + 1),
			img = Tex("wp" + (i + 1) + ".img"),
			priority = c.Item1,
			points = new[] { new pointData { stageName = c.Item3, point = c.Item2 } }
				.Concat(c.Item4 > 0 ? new[] { new pointData { stageName = StageName.Curry, point = c.Item4 } } : new pointData[0]).ToArray(),
		}).ToArray();
		// Besides its img texture, each wallpaper is also registered as a 320x480 asset under its
		// bare name, wp1 to wp6.
		foreach (var d in wp._arrWpData) Engine.AddAsset(d.wpname, Tex(d.wpname, 320, 480));

		// Prefabs: chicks and their sets, accessories
		var high = new[] { Chick("Piyo", "High"), Chick("Piyo2", "High") };
		// These two arrays are shared by reference, so every stage's prefabBulletHigh and
		// prefabBulletLow point at the same four chicks.
		var low = new[] { Chick("Piyo", "Low"), Chick("Piyo2", "Low") };

		// 3. Stages: StageData and BGMSelector; Ramen disabled; Cake with a time limit
		var showOnPrepare = new[] { Obj("ShowOnPrepare") };
		var hideOnPrepare = new[] { Obj("HideOnPrepare") };
		var showOnStart = new[] { Obj("ShowOnStart") };
		var hideOnStart = new[] { Obj("HideOnStart") };
		// The show objects start inactive and the hide objects active. All stages share these same
		// four arrays rather than holding their own.
		showOnPrepare[0].SetActive(false);
		showOnStart[0].SetActive(false);
		// There is one StageData per enum value, in enum order, each on its own object such as
		// DonStage. Manager.arrStageDataAll receives the array in that order.
		var stages = Enum.GetValues<StageName>().Select(n =>
		{
			var g = Obj(n.ToString() + "Stage");
			var s = Add<StageData>(g);
			string p = n + ".";
			s.stageName = n;
			// Only Ramen is disabled. Texture fields that are still empty get placeholders
			// prefixed with the stage, such as "Curry.".
			s.isEnable = n != StageName.Ramen;
			FillTextures(s, p);
			s.prefabTitleAcce = Prefabs(p + "TitleAcce", 2);
			// Only Don has a title sub-accessory, and prefabBullet gets two empty slots.
			s.prefabTitleSubAcce = n == StageName.Don ? Prefab(p + "TitleSubAcce") : null;
			s.prefabBullet = new GameObject[2];
			s.prefabBulletHigh = high;
			s.prefabBulletLow = low;
			s.prefabAcce = Prefabs(p + "Acce", 3);
			// Each percentage list matches its prefab list in length and sums to 100: 30, 50 and
			// 20 for three Acce, and 60 and 40 for two SubAcce.
			s.prefabAccePer = new[] { 30, 50, 20 };
			s.prefabSubAcce = Prefabs(p + "SubAcce", 2);
			s.prefabSubAccePer = new[] { 60, 40 };
			s.prefabSpAcce = Prefabs(p + "SpAcce", 3);
			// For Cake, the third special accessory is swapped for a new High orange chick, and
			// the replaced prefab is moved under that chick rather than dropped.
			if (n == StageName.Cake) { var orange = Chick("Piyo2", "High"); s.prefabSpAcce[2].transform.parent = orange.transform; s.prefabSpAcce[2] = orange; }
			s.prefabSpAcceLow = Prefabs(p + "SpAcceLow", 1);
			s.twitter_tag_ja = "#" + n + "_ja";
			s.twitter_tag_en = "#" + n + "_en";
			// limitTime is 90 on every stage, while useLimitTime is true only for Cake.
			s.useLimitTime = n == StageName.Cake;
			s.limitTime = 90;
			s.orangeNo = n == StageName.Don ? new[] { 5 } : new[] { 5, 10, 15 };
			s.prepareTapToStartDistance = 200;
			// There are four entries of each: thresholds, bonus points, and per-language seal
			// textures and texts. seal, seal_s and seal_tw get four empty slots.
			s.sealValue = new[] { 10, 30, 60, 9999 };
			s.wpBonusPoint = new[] { 0, 5, 10, 20 };
			s.seal = new Texture2D[4];
			s.seal_s = new Texture2D[4];
			s.seal_tw = new string[4];
			s.seal_ja = Texs(p + "seal_ja", 4);
			s.seal_en = Texs(p + "seal_en", 4);
			s.seal_s_ja = Texs(p + "seal_s_ja", 4);
			s.seal_s_en = Texs(p + "seal_s_en", 4);
			s.seal_tw_ja = Enumerable.Range(0, 4).Select(i => n + "称号" + i).ToArray();
			s.seal_tw_en = Enumerable.Range(0, 4).Select(i => n + " level " + i).ToArray();
			// Only Don, Kyuu and Pizza get their own main BGM. Every stage gets a BGMSelector with
			// a Christmas track, and both sounds are AudioSource children of the stage object.
			if (n == StageName.Don || n == StageName.Kyuu || n == StageName.Pizza) s.bgmMain = Sound("bgmMain_" + n, g);
			Add<BGMSelector>(g).xmasBGM = Sound("bgmXmas_" + n, g);
			s.showOnPrepare = showOnPrepare;
			s.hideOnPrepare = hideOnPrepare;
			s.showOnStartMain = showOnStart;
			s.hideOnStartMain = hideOnStart;
			return s;
		}).ToArray();

		// 4. Stage models in Resources
		foreach (var n in Enum.GetValues<StageName>()) StageModel(n);

		// 5. Gun, target, title chick, floor, kill zone, seasonal objects
		var gun = Obj("Gun");
		gun.transform.position = new Vector3(0, 2.5f, -2);
		var target = Obj("Target");
		target.transform.position = new Vector3(0, 0.5f, 0);
		var titlePiyo = Obj("TitlePiyo");
		titlePiyo.transform.position = new Vector3(0, 1, 0);
		var floor = Obj("Floor");
		// Floor and KillZone are trigger colliders, one with Destroyer and one with
		// Test_Destroyer. Engine.Trigger reaches them by passing another object's Collider to
		// OnTriggerEnter.
		Add<Collider>(floor).isTrigger = true;
		Add<Destroyer>(floor);
		var killZone = Obj("KillZone");
		Add<Collider>(killZone).isTrigger = true;
		Add<Test_Destroyer>(killZone);
		Add<DestroyNotInXmas>(Obj("XmasTree"));
		Add<DestroyInXmas>(Obj("SpringFlowers"));

		// 6. Now loading, the ad service (the wallpaper screens come last, see 8)
		var skin = new GUISkin { name = "skin" };
		// One GUISkin, named skin, is shared by GUINowloading, MianGUI and WallPaperGui.
		var loading = Obj("Nowloading");
		var nowloading = Add<GUINowloading>(loading);
		nowloading.skin = skin;
		Set(nowloading, "tx", Tex("Nowloading.tx"));
		Add<AdManager>(Obj("AdManager"));

		// 7. The camera
		var cam = Obj("Main Camera", null, "MainCamera");
		// The MainCamera tag matters: AdManager's close sends startTitle to the object found by
		// that tag, so the Manager added below has to sit on this camera.
		cam.transform.position = new Vector3(0, 2.8f, -4);
		Add<Camera>(cam);
		FillTextures(Add<CameraFade>(cam));
		foreach (var s in "sndButton sndPiyo sndWhistleS sndWhistleL sndChaim sndChaim2 sndCongraturation sndTsuzumi sndSword1 sndSword2 sndBomb sndBell sndBoyon".Split(' '))
			Sound(s, cam);
		var manager = Add<Manager>(cam);
		manager.arrStageDataAll = stages;
		// This gives twelve month accessories, MonthAcce1 to MonthAcce12, and eight bomb
		// accessories, BombAcce1 to BombAcce8.
		manager.prefabAdd = Prefabs("MonthAcce", 12);
		manager.prefabBomb = Prefabs("BombAcce", 8);
		manager.bgmTitle = Sound("bgmTitle", cam);
		manager.bgmMain = Sound("bgmMain", cam);
		manager.objTarget = target;
		manager.objPiyo_Title = titlePiyo;
		manager.objGun = gun;
		// Three crown chicks, CrownPiyo1 to CrownPiyo3, all of High quality.
		manager.objCrownPiyo = Enumerable.Range(1, 3).Select(i => Chick("CrownPiyo" + i, "High")).ToArray();
		Set(manager, "objNowloading", loading);
		var gui = Add<MianGUI>(cam);
		gui.skin = skin;
		gui.verNo = "Ver 1.0";
		gui.objPiyoTitle = titlePiyo;
		gui.parBomb = Prefab("BombParticle");
		// Eleven textures, txFalledPiyos0 to txFalledPiyos10.
		gui.txFalledPiyos = Texs("txFalledPiyos", 11);
		// This runs after the fields set by hand and fills only Texture2D fields that are still
		// null, with no name prefix.
		FillTextures(gui);
		// The Japanese list has a banner for both platforms and an Android one with a bounded
		// range. The English list covers both platforms, iOS and Android, plus a disabled banner,
		// one whose range lies far back, and one that starts far ahead with no end.
		gui._arrBanner_ja = new[] { Banner("banner_ja_both", bannerpf.both), Banner("banner_ja_android", bannerpf.android, "2020/01/01", "2099/12/31") };
		gui._arrBanner_en = new[]
		{
			Banner("banner_en_both", bannerpf.both), Banner("banner_en_ios", bannerpf.ios), Banner("banner_en_android", bannerpf.android),
			Banner("banner_en_off", bannerpf.both, disabled: true), Banner("banner_en_old", bannerpf.both, "2000/01/01", "2000/12/31"),
			Banner("banner_en_later", bannerpf.both, "2099/01/01"),
		};
	
		// 8. The wallpaper screens, after MianGUI: its back key leaves the wallpaper mode to
		// WallPaperGui, which must therefore run after it in the frame.
		var wpGui = Add<WallPaperGui>(Obj("WallPaperGui"));
		wpGui.skin = skin;
		// Nine textures per language are given, named wpTexture_ja0 to wpTexture_ja8 and likewise
		// for _en.
		wpGui.imgPerPage = 2;
		wpGui.texturesJa = Texs("wpTexture_ja", 9);
		wpGui.texturesEn = Texs("wpTexture_en", 9);
	}
}
