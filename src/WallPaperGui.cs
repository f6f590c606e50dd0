/*
 * Draws a full-screen wallpaper screen with Unity IMGUI in two states: a paged list of wallpaper
 * cards with per-stage point costs, and a detail view for one wallpaper. wpManager.showGUI stores
 * the mode to return to in bmode and sets isGuiVisible, after which OnGUI renders every frame.
 * Tapping a card calls showDownload, which loads the full image and picks a sub-state in vmode2
 * from ownership and available points. Confirming a purchase spends stage points through
 * wpManager.reducePoint, marks the entry owned, persists with SaveData.Save and writes a PNG
 * through saveWallPaper. Closing the list writes bmode back into Manager.vmode.
 */
using UnityEngine;
using System.IO;

public class WallPaperGui : MonoBehaviour{

	/// <summary>
	/// Static so that wpManager can show the screen without holding a reference; OnGUI draws
	/// nothing while this is false.
	/// </summary>
	public static bool isGuiVisible = false;
	public GUISkin skin;
	/// <summary>
	/// Screen width in reference units (pixels divided by screenScale), so rects drawn under
	/// scaledMatrix span the whole screen.
	/// </summary>
	private float sw;
	private float sh;
	public float screenScale;
	public Matrix4x4 scaledMatrix;
	public Texture2D[] textures;
	public Texture2D[] texturesJa;
	public Texture2D[] texturesEn;

	/// <summary>
	/// Game mode written back into Manager.vmode when the list is closed.
	/// </summary>
	public static GameMode bmode;

	/// <summary>
	/// Static current view; Proccessing is set only for the duration of a load or save step.
	/// </summary>
	public static wpmode vmode;
	/// <summary>
	/// Sub-state of the detail view that decides which prompt and buttons appear.
	/// </summary>
	public wpmode2 vmode2;
	public int currentPage = 0;
	/// <summary>
	/// Must be nonzero, because Awake divides the wallpaper count by it.
	/// </summary>
	public int imgPerPage;
	public static int totalPage = 0;
	public wpData currentData;
	/// <summary>
	/// Position of currentData in wpManager.arrWpData, so the purchase can mark that array entry
	/// owned as well.
	/// </summary>
	public int currentDataIndex = 0;

	public static void showGUI(){
		isGuiVisible = true;
	}
	public static void hideGUI(){
		isGuiVisible = false;
	}
	/// <summary>
	/// Builds "&lt;wpname&gt;.png": on iOS the temporary cache folder, on Android the persistent
	/// data folder, and on any other platform a tmp folder under the data path.
	/// </summary>
	public virtual string getWallPaperSavePath(){
		string dataPath = string.Empty;
		string newFileName = currentData.wpname + ".png";
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			dataPath = Application.temporaryCachePath + "/" + newFileName;
			Debug.Log("UNITY_IPHONE*******");
		}else if(Application.platform == RuntimePlatform.Android){
			dataPath = Application.persistentDataPath + "/" + newFileName;
			Debug.Log("UNITY_ANDROID*******");
		}else{
			dataPath = Application.dataPath + "/tmp/" + newFileName;
			Debug.Log("ELSE*******");
		}
		Debug.Log(dataPath + " Saved!!");
		return dataPath;
	}

	/// <summary>
	/// Uses the smaller of the height/960 and width/640 ratios so that a 640x960 reference layout
	/// fits whole. For example, on a 1080x1920 screen wr is 1.6875 and hr is 2.0, so the scale is
	/// 1.6875, giving sw = 640 and sh ≈ 1137.8.
	/// </summary>
	public virtual void initScreen(){
		float hr = Screen.height/960f;
		float wr = Screen.width/640f;
		
		if (hr > wr)
			screenScale = wr;
		else
			screenScale = hr;
		
		scaledMatrix = Matrix4x4.Scale( new Vector3( screenScale , screenScale , screenScale ));
		
		sw = Screen.width/screenScale;
		sh = Screen.height/screenScale;
	}

	/// <summary>
	/// The page count relies on wpManager.arrWpData already being filled. For example, 5 wallpapers
	/// at 2 per page give 5/2 = 2, and the remainder raises that to 3.
	/// </summary>
	public virtual void Awake(){
		hideGUI();
		initScreen();
		vmode = wpmode.List;
		totalPage = wpManager.arrWpData.Length/imgPerPage;
		if(wpManager.arrWpData.Length%imgPerPage!=0){
			totalPage++;
		}
		// Sized from texturesJa, so texturesEn needs at least as many entries. "ja" selects the
		// Japanese set and every other language selects the English one.
		textures = new Texture2D[texturesJa.Length];
		for(int i = 0; i < textures.Length; i++){
			if(Singleton.language == "ja"){
				textures[i] = texturesJa[i];
			}else{
				textures[i] = texturesEn[i];
			}
		}
		init();
	}
	public virtual void init(){
		currentPage = 0;
	}
	public virtual void Update(){
		// Handles the Android back key only while the game is in WallPaper mode: in the list it
		// leaves the screen as the Close button does, and in the detail view it returns to the
		// list.
		if(Application.platform == RuntimePlatform.Android&&Manager.vmode == GameMode.WallPaper && Input.GetKeyUp(KeyCode.Escape)){
			if(vmode == wpmode.List){
				Manager.vmode = bmode;
				init();
				hideGUI();
			}else if(vmode == wpmode.Download){
				hideDownload();
			}
		}
	}

	public virtual void OnGUI (){

		if(isGuiVisible){
			
			// Every rect and size below is in 640x960 reference units.
			GUI.matrix = scaledMatrix;
			GUI.skin = skin;

			GUILayout.BeginArea(new Rect(0f,0f,sw,sh),string.Empty,"WhiteBack");

			if(vmode == wpmode.List){
				GUILayout.Space(10);
				GUILayout.BeginHorizontal();
				GUILayout.Space(10);
				if(GUILayout.Button(string.Empty,"Close")){
					Comm.PlaySound("sndButton");
					Manager.vmode = bmode;
					init();
					hideGUI();
				}
				GUILayout.FlexibleSpace();
				GUILayout.BeginVertical();
				GUILayout.Space(40);
				GUILayout.Box(textures[7]);
				GUILayout.EndVertical();
				GUILayout.FlexibleSpace();
				showDummyBox(100,100);
				GUILayout.EndHorizontal();
				GUILayout.FlexibleSpace();

				GUILayout.BeginHorizontal(GUILayout.Height(400));
				GUILayout.Space(20);
				GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				// On the first page a spacer takes the left arrow's place so the row keeps its
				// width.
				if(currentPage == 0){
					showDummyBox(70,100);
				}else if(GUILayout.Button(string.Empty,"ArrowLeft")){
					Comm.PlaySound("sndButton");
					currentPage--;
				}
				showDummyBox(50,130);
				GUILayout.FlexibleSpace();
				GUILayout.EndVertical();

				GUILayout.FlexibleSpace();
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();

				showWallPaperIndex(0);
				showWallPaperIndex(1);
				
				GUILayout.FlexibleSpace();
				
				GUILayout.EndHorizontal();

				GUILayout.FlexibleSpace();
				GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				// On the last page a spacer takes the right arrow's place.
				if(currentPage == totalPage-1){
					showDummyBox(70,50);
				}else if(GUILayout.Button(string.Empty,"ArrowRight")){
					Comm.PlaySound("sndButton");
					currentPage++;
				}
				showDummyBox(50,130);
				GUILayout.FlexibleSpace();
				GUILayout.EndVertical();
				GUILayout.Space(20);
				GUILayout.EndHorizontal();

				GUILayout.FlexibleSpace();

				showWallpaperPoint();

				GUILayout.Space(10);

				Footer();
			}else if(vmode == wpmode.Download){

				// Draws the full image at its texture size, centered with absolute positioning,
				// before the layout controls so that they appear on top.
				GUI.Box(new Rect((sw-currentData.imgL.width)/2,(sh-currentData.imgL.height)/2,currentData.imgL.width,currentData.imgL.height),currentData.imgL);

				GUILayout.Space(10);
				GUILayout.BeginHorizontal();
				GUILayout.Space(10);
				if(GUILayout.Button(string.Empty,"Close")){
					Comm.PlaySound("sndButton");
					hideDownload();
				}
				GUILayout.FlexibleSpace();

				// Android adds an extra image, and the trailing 90-unit space balances the Close
				// button on the left.
				if(Application.platform == RuntimePlatform.Android){
					GUILayout.Box(textures[8],"GrayBack");
					GUILayout.FlexibleSpace();
					GUILayout.Space(90);
				}

				GUILayout.EndHorizontal();
				GUILayout.FlexibleSpace();

				GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				// A transparent-intent spacer half the screen wide and high that reserves the
				// central area under the full image.
				showDummyBox((int)(sw*2.5f/5),(int)(sh*2.5f/5));
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();

				// Drawn centered, 80 units above the middle of the screen.
				GUI.Box(new Rect(sw/2-textures[6].width/2,sh/2-textures[6].height/2-80,textures[6].width,textures[6].height),textures[6]);

				// Owned wallpapers get a badge 30 units from the top-right corner.
				if(currentData.isGet){
					GUI.Box(new Rect(sw-textures[5].width-30,30,textures[5].width,textures[5].height),textures[5]);
				}
				GUILayout.Space(10);
            
				GUILayout.BeginVertical(GUILayout.Height(180));

				if(vmode2 == wpmode2.NotEnough){
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.Box(textures[1],"GrayBack");
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
				}else if(vmode2 == wpmode2.Get1){
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					if(GUILayout.Button(string.Empty,"Get")){
						Comm.PlaySound("sndButton");
						vmode2 = wpmode2.Get2;
					}
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
				}else if(vmode2 == wpmode2.Get2){
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.Box(textures[2],"GrayBack");
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();

					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					// Order matters: points are spent and ownership is set before SaveData.Save
					// persists it, and saveWallPaper then writes the image and switches vmode2 to
					// Saved. No button sound here because saveWallPaper plays its own.
					if(GUILayout.Button(string.Empty,"Yes")){
						vmode = wpmode.Proccessing;
						wpManager.reducePoint(currentData.points);
						currentData.isGet = true;
						wpManager.arrWpData[currentDataIndex].isGet = true;
						SaveData.Save();
						saveWallPaper(wpmode2.Saved);
						vmode = wpmode.Download;
					}
					GUILayout.Space(50);
					if(GUILayout.Button(string.Empty,"No")){
						Comm.PlaySound("sndButton");
						vmode2 = wpmode2.Get1;
					}
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
				}else if(vmode2 == wpmode2.Save1){
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					if(GUILayout.Button(string.Empty,"Save")){
						Comm.PlaySound("sndButton");
						vmode2 = wpmode2.Save2;
					}
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
				}else if(vmode2 == wpmode2.Save2){
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.Box(textures[3],"GrayBack");
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					// An owned wallpaper is saved again without spending any points.
					if(GUILayout.Button(string.Empty,"Yes")){
						vmode = wpmode.Proccessing;
						saveWallPaper(wpmode2.Saved);
						vmode = wpmode.Download;
					}
					GUILayout.Space(50);
					if(GUILayout.Button(string.Empty,"No")){
						Comm.PlaySound("sndButton");
						vmode2 = wpmode2.Save1;
					}
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
				}else if(vmode2 == wpmode2.Saved){
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.Box(textures[4],"GrayBack");
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
				}
				GUILayout.EndVertical();
				GUILayout.FlexibleSpace();
				GUILayout.EndVertical();

				GUILayout.FlexibleSpace();
				
				Footer();
			}

			GUILayout.EndArea();
		}
	}

	/// <summary>
	/// EncodeToPNG needs a readable texture. On iOS and Android the written file is also passed to
	/// Binding.SaveImageToAlbum; on other platforms only the file is written.
	/// </summary>
	public virtual void saveWallPaper(wpmode2 m){
		Comm.PlaySound("sndBell");
		string path = getWallPaperSavePath();
        
		byte[] bytes = currentData.imgL.EncodeToPNG();
        
		File.WriteAllBytes(path,bytes);
		Debug.Log(path);

		if(Application.platform == RuntimePlatform.IPhonePlayer){
			Binding.SaveImageToAlbum(path);
		}else if(Application.platform == RuntimePlatform.Android){
			Binding.SaveImageToAlbum(path);
		}
        
		vmode2 = m;
	}

	/// <summary>
	/// Empty fixed-size box used as a layout spacer; how it looks depends on the skin's default box
	/// style.
	/// </summary>
	public void showDummyBox(int w,int h){
		GUILayout.Box(string.Empty,GUILayout.Width(w),GUILayout.Height(h));
	}

	public void showDummyBox_GUI(float x,float y,float w,float h){
		GUI.Box(new Rect(x,y,w,h),string.Empty);
	}

	/// <summary>
	/// The full image is loaded from Resources under the wallpaper's own name. Owned wallpapers go
	/// to Save1; otherwise Get1 when every cost is covered, and NotEnough when it is not.
	/// </summary>
	public virtual void showDownload(wpData tmp,int tmpindex){
		vmode = wpmode.Proccessing;
		currentData = tmp;
		currentDataIndex = tmpindex;
		currentData.imgL = (Texture2D)Resources.Load(currentData.wpname);
		vmode = wpmode.Download;
		if(!currentData.isGet){
			if(!isPointEnough()){
				vmode2 = wpmode2.NotEnough;
			}else{
				vmode2 = wpmode2.Get1;
			}
		}else{
			vmode2 = wpmode2.Save1;
		}
	}
	/// <summary>
	/// Clears the reference to the full image before UnloadUnusedAssets so that the texture can be
	/// released.
	/// </summary>
	public void hideDownload(){
		vmode = wpmode.Proccessing;
		currentData.imgL = null;
		Resources.UnloadUnusedAssets();
		vmode = wpmode.List;
	}
	/// <summary>
	/// Every cost must be at most the points of its stage, and an empty cost list counts as
	/// affordable. For example, a cost of 5 on a stage holding 3 gives false.
	/// </summary>
	public bool isPointEnough(){
		bool b = true;
		for(int j = 0; j < currentData.points.Length; j++){
			if(currentData.points[j].point > getWpPointsFromStage(currentData.points[j].stageName) ){
				b = false;
				break;
			}
		}
		return b;
	}
	/// <summary>
	/// Returns the first matching stage's points, or 0 if no stage matches.
	/// </summary>
	public int getWpPointsFromStage(StageName nm){
		int r = 0;
		for(int i = 0; i < Manager.arrStageData.Length; i++){
			if(Manager.arrStageData[i].stageName == nm){
				r = Manager.arrStageData[i].wpPoint;
				break;
			}
		}
		return r;
	}

	/// <summary>
	/// Returns null when no stage matches.
	/// </summary>
	public Texture2D getThumbImageFromStage(StageName nm){
		Texture2D r = null;
		for(int i = 0; i < Manager.arrStageData.Length; i++){
			if(Manager.arrStageData[i].stageName == nm){
				r = Manager.arrStageData[i].thumbImage;
				break;
			}
		}
		return r;
	}

	/// <summary>
	/// The slot's array index is currentPage*imgPerPage+idx; for example page 1, 2 per page, idx 1
	/// gives 3. Past the end, a same-sized spacer keeps the page layout in place.
	/// </summary>
	public void showWallPaperIndex(int idx){
		float w = 176;
		float h = 264;
		float db = 20;
		float tnsize = 100;
		wpData tmp = null;
		int tmpindex = 0;

		if(currentPage*imgPerPage+idx < wpManager.arrWpData.Length){
			tmp = wpManager.arrWpData[currentPage*imgPerPage+idx];
			tmpindex = currentPage*imgPerPage+idx;
			if(idx == 1){
				GUILayout.Space(db);
			}

			GUILayout.BeginVertical();
			if(GUILayout.Button(tmp.img,"wpIndex",GUILayout.Width(w),GUILayout.Height(h))){
				Comm.PlaySound("sndButton");
				showDownload(tmp,tmpindex);
			}
			if(tmp.isGet){
				if(idx == 0){
					// Centers the badge on the card, assuming two 176-wide cards 20 units apart
					// centered on screen. At sw = 640 this gives x = 172 for the left card and 368
					// for the right.
					GUI.Box(new Rect((sw-db-w-tnsize)/2,sh/2-110,tnsize,tnsize),textures[5]);
				}else{
					GUI.Box(new Rect((sw+db+w-tnsize)/2,sh/2-110,tnsize,tnsize),textures[5]);
				}
			}
			// One row per cost, showing the stage thumbnail and the points that stage requires.
			for(int i = 0; i < tmp.points.Length; i++){
				GUILayout.Space(3);
				GUILayout.BeginHorizontal("pointBack1");
				GUILayout.Box(getThumbImageFromStage(tmp.points[i].stageName),GUILayout.Height(40));
				GUILayout.FlexibleSpace();
				GUILayout.Label(string.Empty+tmp.points[i].point,"FontSSSR_G");
				GUILayout.EndHorizontal();
			}
			GUILayout.EndVertical();
		}else{
			showDummyBox((int)w,(int)h);
		}
	}

	/// <summary>
	/// Lists the current points of each enabled stage, three per row: after every third entry the
	/// row is closed and a new one is opened. For example, 7 enabled stages give rows of 3, 3 and
	/// 1.
	/// </summary>
	public void showWallpaperPoint(){
		int col = 0;
		GUILayout.BeginVertical();

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUILayout.Box(textures[0],GUILayout.Height(50));
		
		GUILayout.FlexibleSpace();		
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
        
		for(int i = 0;i < Manager.arrStageData.Length; i++){
			StageData sdata = Manager.arrStageData[i];
			if(sdata.isEnable){
				GUILayout.BeginHorizontal("pointBack2");
				GUILayout.Box(sdata.thumbImage,GUILayout.Height(40));
				GUILayout.FlexibleSpace();		
            
				GUILayout.Label(sdata.wpPoint+string.Empty,"FontSSSR_G");
            
				GUILayout.EndHorizontal();

				col++;
				if(col%3==0){
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
				}
			}
		}
		GUILayout.FlexibleSpace();		
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}

	/// <summary>
	/// Fixed gap followed by a box in the skin's "Footer" style, shared by both views.
	/// </summary>
	public void Footer(){
		GUILayout.Space(78);
		GUILayout.Box(string.Empty,"Footer");
	}

	public virtual void Main(){

	}
	
}
