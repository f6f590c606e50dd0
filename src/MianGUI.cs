using UnityEngine;
using System;


	
public class MianGUI : MonoBehaviour {
	public GUISkin skin;
	Manager objManger;
	
	public string verNo;
	Texture2D txMainTitle;
	public Texture2D txSubTitle_ja;
	public Texture2D txSubTitle_en;
	Texture2D txSubTitle;
	
	public Texture2D txTapToStart;
	public GameObject objPiyoTitle;
	
	public Texture2D txBanner_info;
	
	//Banner
	public static bannerData bdBanner;
	public static UnityScript.Lang.Array arrBanner;
	
	bannerData[] _arrBanner;
	public bannerData[] _arrBanner_ja;
	public bannerData[] _arrBanner_en;
	
	public Texture2D txHowTo_ja1;
	public Texture2D txHowTo_ja2;
	public Texture2D txHowTo_ja3;
	public Texture2D txHowTo_ja4;
	public Texture2D txHowTo_ja5;
	public Texture2D txHowTo_ja6;
	public Texture2D txHowTo_ja7;
	public Texture2D txHowTo_en1;
	public Texture2D txHowTo_en2;
	public Texture2D txHowTo_en3;
	public Texture2D txHowTo_en4;
	public Texture2D txHowTo_en5;
	public Texture2D txHowTo_en6;
	public Texture2D txHowTo_en7;
	public Texture2D txHowTo_piyo1;
	public Texture2D txHowTo_piyo2;
	Texture2D txHowTo1;
	Texture2D txHowTo2;
	Texture2D txHowTo3;
	Texture2D txHowTo4;
	Texture2D txHowTo5;
	Texture2D txHowTo6;
	Texture2D txHowTo7;
	
	public Texture2D txInfomation1;
	public Texture2D txInfomation2;
	public Texture2D txInfomation3;
	public Texture2D txInfomation4;

	
	//Falled Piyo
	public Texture2D txFP1;
	public Texture2D txFP2;
	
	public Texture2D txCrown;
	public Texture2D txCrown1;
	public Texture2D txCrown2;
	public Texture2D txCrown3;
	
	public Texture2D txNext1;
	public Texture2D txNext2;

	public Texture2D txScore;
	public Texture2D txScore_ja;
	public Texture2D txScore_en;
	
	public Texture2D txGameBB;
	
	public GameObject parBomb;
	
	//GUI
	float sw;
	float sh;
	
	float bw=100;
	float bh=100;
	
	float snsbw=100;
	float snsbh=100;
	
	float fpw=40;
	float fph=40;

	float nxw=100;
	float nxh=100;
	public Texture2D[] txFalledPiyos;
	
	public Texture2D txConfig1;
	public Texture2D txConfig2_1;
	public Texture2D txConfig2_2;
	public Texture2D txConfig3;
	public Texture2D txConfig4;
	
	public Texture2D txConfigUp;
	public Texture2D txConfigDown;
	public Texture2D txConfigL;
	public Texture2D txConfigR;
	public Texture2D txConfigLow;
	public Texture2D txConfigHigh;

	
	//Swipe
	public Texture2D txSwipeToRotate_ja;
	public Texture2D txSwipeToRotate_en;
	public Texture2D txSwipeToRotate;
	
	string lang = string.Empty;
	
	
	public int bmode; //back mode for rank
	
	//Wallpaper
	public Texture2D txWpTitle_ja;
	public Texture2D txWpTitle_en;
	public Texture2D txWpTitle;
	
	public static int nextPosition;
	
	bool isvGiveUp;
	int i;
	
	//スクリーンのスケーリング
	public float screenScale;
	public Matrix4x4 scaledMatrix;
	
	public static int sealNo;
	public static bool isvSeal;
	string purl = "http://www.samplegame.example";
	
	
	
	public DateTime ParseDate(string d){
		return DateTime.Parse(d);
	}

	
	public bool isInTime(bannerData bd){
		bool rv=true;
		DateTime dtnow = DateTime.Parse(DateTime.Now.ToString("yyyy/MM/dd"));
		if (bd.sDate!=string.Empty && DateTime.Compare(dtnow,ParseDate(bd.sDate))==-1) rv=false;
		if (bd.eDate!=string.Empty && DateTime.Compare(dtnow,ParseDate(bd.eDate))== 1) rv=false;
		return rv;		
	}

	
	public void initBanner(){

		arrBanner = new UnityScript.Lang.Array();
		if (Singleton.language=="ja") _arrBanner = _arrBanner_ja;
		else _arrBanner = _arrBanner_en;

		int i=0;
		for (i=0;i<_arrBanner.Length;i++){
			if (!_arrBanner[i].isDisable && isInTime(_arrBanner[i])) {
				if (_arrBanner[i].pf==bannerpf.both) arrBanner.Add(_arrBanner[i]);
				if (Application.platform==RuntimePlatform.IPhonePlayer && _arrBanner[i].pf==bannerpf.ios) arrBanner.Add(_arrBanner[i]);
				if (Application.platform==RuntimePlatform.Android && _arrBanner[i].pf==bannerpf.android) arrBanner.Add(_arrBanner[i]);
			}
		}
	}
	public static void changeBanner(){
		int i;
		i = 0;
		if (arrBanner.length>0) {
			i = UnityEngine.Random.Range(0,arrBanner.length);
			bdBanner = arrBanner[i] as bannerData;
			
		}
	}
	public void initScreen(){
		//スクリーン全体のスケーリング		
		float s1;
		float s2;
		s1 = Screen.height/960.0f;
		s2 = Screen.width/640.0f;
		if (s1<=s2) screenScale = s1;
		else screenScale = s2;
		scaledMatrix = Matrix4x4.Scale(new Vector3(screenScale, screenScale, screenScale));
		sw = Screen.width/screenScale;
		sh = Screen.height/screenScale;
	}
	
	// Use this for initialization
	void Start () {
		objManger = (Manager)gameObject.GetComponent(typeof(Manager));
		setTxture();
		
		if (Singleton.language=="en") lang="_en";
		initScreen();
		
		initBanner();
	}	
	
	
	public void setTxture(){
		if (Singleton.language=="ja") {
			txSubTitle = txSubTitle_ja;
			txHowTo1 = txHowTo_ja1;
			txHowTo2 = txHowTo_ja2;
			txHowTo3 = txHowTo_ja3;
			txHowTo4 = txHowTo_ja4;
			txHowTo5 = txHowTo_ja5;
			txHowTo6 = txHowTo_ja6;
			txHowTo7 = txHowTo_ja7;
			txSwipeToRotate = txSwipeToRotate_ja;
			txScore = txScore_ja;
			txWpTitle = txWpTitle_ja;
		} else {
			txSubTitle = txSubTitle_en;
			txHowTo1 = txHowTo_en1;
			txHowTo2 = txHowTo_en2;
			txHowTo3 = txHowTo_en3;
			txHowTo4 = txHowTo_en4;
			txHowTo5 = txHowTo_en5;
			txHowTo6 = txHowTo_en6;
			txHowTo7 = txHowTo_en7;
			txSwipeToRotate = txSwipeToRotate_en;
			txScore = txScore_en;
			txWpTitle = txWpTitle_en;
		}
		setTitleTexture();
	}
	
	
	

	//巣に戻る(跳んだのが見えるように少し待つ)
	public System.Collections.IEnumerator backToNest(){
		yield return new WaitForSeconds(0.2f);
		Vector3 pos = objPiyoTitle.transform.position;
		pos.y -= 0.1f;
		objPiyoTitle.transform.position = pos;
	}
	public void changeStageL(){
		Comm.PlaySound("sndButton");
		if (Manager.curStageNo==0) changeStage(Manager.stageNum-1);
		else changeStage(Manager.curStageNo-1);
	}
	public void changeStageR(){
		Comm.PlaySound("sndButton");
		if (Manager.curStageNo==(Manager.stageNum-1)) changeStage(0);
		else changeStage(Manager.curStageNo+1);
	}
	
	public void setTitleTexture(){
		if (Singleton.language=="ja") txMainTitle = Manager.curStageData.txMainTitle_ja;
		else txMainTitle = Manager.curStageData.txMainTitle_en;

	}
	
	public void changeStage(int no){
		Manager.curStageNo = no;
		objManger.SendMessage("changeStageM");
		setTitleTexture();
		
	}
	public void Update () {
		
		if (Application.platform == RuntimePlatform.Android && Manager.vmode!=GameMode.WallPaper &&  Input.GetKeyUp(KeyCode.Escape)) {
			//Android Back button
			if (Manager.vmode == GameMode.Infomation) {
				Manager.vmode = GameMode.Title;
				Comm.ShowObject(objPiyoTitle);
			} else if (Manager.vmode == GameMode.Configration){
				Manager.vmode = GameMode.Title;
				Manager.setBullet();
				SaveData.Save();
				Comm.ShowObject(objPiyoTitle);
			} else if (Manager.vmode == GameMode.Ranking){
				Manager.vmode = (GameMode) bmode;
			} else if (Manager.vmode == GameMode.HowTo){
				Manager.vmode = GameMode.Title;
				Comm.ShowObject(objPiyoTitle);
				}
			else if (Manager.vmode == GameMode.Prepare) {
				objManger.UnLoadDon();

				objManger.startTitle();
			} else if (Manager.vmode == GameMode.Title || Manager.vmode == GameMode.Title || 
						Manager.vmode == GameMode.GameOver || Manager.vmode == GameMode.GameOver2 ){
				
				Application.Quit();
			}
		}
	}
	
	public void OnGUI () {
		GUI.matrix = scaledMatrix;
		GUI.skin = skin;
		
		
	
		if (Manager.vmode == GameMode.Title || Manager.vmode == GameMode.Ranking || Manager.vmode == GameMode.WallPaper){
			if (Event.current.type == EventType.Repaint && objPiyoTitle!=null && objPiyoTitle.active ) objPiyoTitle.transform.Rotate(0,0.5f,0);
		}
			
			
		if (Manager.vmode == GameMode.GameOver || Manager.vmode == GameMode.Ranking || Manager.vmode == GameMode.Loading) {
			GUILayout.BeginArea(new Rect(0 , 0, sw, sh),string.Empty,"GrayBack");
		} else {
			GUILayout.BeginArea(new Rect(0 , 0, sw, sh));
		}
		
		//スタート画面
		if (Manager.vmode == GameMode.Title){
			
			GUILayout.Space(10);
			//上に２つのボタン－インフォメーションとconfig
			GUILayout.BeginHorizontal();
				GUILayout.Space(10);
				if (GUILayout.Button("","Infomation")){
					Comm.PlaySound("sndButton");
					Comm.HideObject(objPiyoTitle);
					Manager.vmode = GameMode.Infomation;
				}
				if (GUILayout.Button("","Config")) {
					Comm.PlaySound("sndButton");
					Comm.HideObject(objPiyoTitle);
					Manager.vmode = GameMode.Configration;
				}				
				if (wpManager.isEnable) 
					if (GUILayout.Button("","wpGet1" + lang)) {
						Comm.PlaySound("sndButton");
						Manager.vmode = GameMode.WallPaper;
						wpManager.showGUI(GameMode.Title);
					}
			
				GUILayout.FlexibleSpace();
				//Ranking Button
				showRanking();
				//GameCenter button
				showLeadersBoard();
				//soialボタン
				showSNSButton();
				GUILayout.Space(10);

			GUILayout.EndHorizontal();//*************************

			GUILayout.BeginHorizontal();
			
				GUILayout.FlexibleSpace();
				GUILayout.BeginVertical();
					//Main Title
					GUILayout.Space(60);
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();					
						GUILayout.Box(txMainTitle,"MainTitle");
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					//Stage サブタイトル
					GUILayout.Space(3);
					GUILayout.BeginHorizontal();
						GUILayout.Space(75);
						GUILayout.Box("STAGE " + (Manager.curStageNo+1),"Title_StageNo");
						if (Singleton.language=="ja") GUILayout.Box(Manager.curStageData.txStageSubTilte_ja);
						else GUILayout.Box(Manager.curStageData.txStageSubTilte_en);
						GUILayout.FlexibleSpace();
						GUILayout.Box(verNo,"Title_StageNo");
						GUILayout.Space(78);
					GUILayout.EndHorizontal();
					GUILayout.Space(10);

				GUILayout.EndVertical();
				GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();//**********************************
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			
				//Stage change left
				//ステージ変更ボタン左
				if (Manager.stageNum>1) {
					GUILayout.Space(40);
					if (GUILayout.Button("","StageChangeL")) changeStageL();
				}

				GUILayout.FlexibleSpace();
//				ぴよこボタン
				if (GUILayout.Button("","TitlePiyo")){
					Comm.PlaySound("sndPiyo");
					Vector3 pos = objPiyoTitle.transform.position;
					pos.y += 0.1f;
					objPiyoTitle.transform.position = pos;
					
					//巣に戻る
					StartCoroutine(backToNest());
				}
				GUILayout.FlexibleSpace();
				//Stage change right
				if (Manager.stageNum>1) {
					if (GUILayout.Button("","StageChangeR")) changeStageR();
					GUILayout.Space(40);
				}
	
			
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();

			GUILayout.Space(30);			
			//stage select
			//ステージスレクト
			if (Manager.stageNum>1) {
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				for (i=0;i<Manager.stageNum;i++){
					if (i==Manager.curStageNo) GUILayout.Box(Manager.arrStageData[i].thumbImages,"thumbIdx");
					else GUILayout.Box(Manager.arrStageData[i].thumbImage,"thumbIdx");
					if (i!=Manager.stageNum-1) GUILayout.Space(5);
				}
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
			}
			
			//Play + HowToボタン
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
					GUILayout.BeginVertical();
						if (GUILayout.Button("","Play"+lang )) {
							Comm.PlaySound("sndButton");
							SaveData.Save();
							objManger.LoadDon();
							objManger.startPrepare();
						}
						if (GUILayout.Button("","HowTo"+lang)) {
							Comm.PlaySound("sndButton");
							Comm.HideObject(objPiyoTitle);
							Manager.vmode = GameMode.HowTo;
						}
					GUILayout.EndVertical();
				GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();
			//Footer
			
			GUILayout.Box("","CopyRight");
			
			Footer();
			
			
		}
		
		//Option
		if (Manager.vmode == GameMode.Configration){
			
			GUILayout.Space(10);
			GUILayout.BeginHorizontal();
			
	
				GUILayout.Space(10);
				if (GUILayout.Button("","Close")) {
					Comm.PlaySound("sndButton");
					Manager.vmode = GameMode.Title;
					Manager.setBullet();
					SaveData.Save();
					Comm.ShowObject(objPiyoTitle);
				}
				
			
	
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();			GUILayout.FlexibleSpace();
			GUILayout.Label(txConfig1);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.Space(30);
			
			GUILayout.BeginHorizontal();			GUILayout.FlexibleSpace();
			GUILayout.Label(txConfig2_1);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
				GUILayout.BeginVertical();
					Manager.volume = GUILayout.HorizontalSlider(Manager.volume,0.0f,1.0f);
					AudioListener.volume = Manager.volume;
				GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(10);
			GUILayout.BeginHorizontal();			GUILayout.FlexibleSpace();
			GUILayout.Label(txConfig2_2);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(30);
			GUILayout.BeginHorizontal();			GUILayout.FlexibleSpace();
			GUILayout.Label(txConfig3);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(10);
			GUILayout.BeginHorizontal();			GUILayout.FlexibleSpace();
			GUILayout.Box(txConfigDown);
			GUILayout.Box(txConfigUp);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
				nextPosition = GUILayout.Toolbar(nextPosition,new Texture2D[] {txConfigL , txConfigR , txConfigL , txConfigR}, "ToolBar");	
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(30);
			GUILayout.BeginHorizontal();			GUILayout.FlexibleSpace();
			GUILayout.Label(txConfig4);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(10);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
				GUILayout.BeginVertical();
					Manager.piyoQuality = GUILayout.Toolbar(Manager.piyoQuality,new Texture2D[] {txConfigLow , txConfigHigh}, "ToolBar");	
				GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(50);
			
			GUILayout.FlexibleSpace();
			
			
			Footer();
		}
		
		//インフォメーション画面
		if (Manager.vmode == GameMode.Infomation){
		
			GUILayout.Space(10);
			GUILayout.BeginHorizontal();
			
			GUILayout.Space(10);
			if (GUILayout.Button("","Close")) {
				Comm.PlaySound("sndButton");
				Manager.vmode = GameMode.Title;
				Comm.ShowObject(objPiyoTitle);
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
				
			GUILayout.Space(60);
				
			GUILayout.Box(txInfomation1);
			GUILayout.Space(60);
			
			GUILayout.Box(txInfomation2);

			GUILayout.Space(30);

			if (txBanner_info) if (GUILayout.Button(txBanner_info)) Application.OpenURL("http://www.samplegame.example");
			
			GUILayout.Space(50);
			GUILayout.Box(txInfomation4);
				
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(40);
			GUILayout.FlexibleSpace();
			
			Footer();
		}
		
		
		//how to play 画面
		if (Manager.vmode == GameMode.HowTo){
			GUILayout.Space(10);
			GUILayout.BeginHorizontal();
			
			GUILayout.Space(10);
			if (GUILayout.Button("","Close")) {
				Comm.PlaySound("sndButton");
				Manager.vmode = GameMode.Title;
				Comm.ShowObject(objPiyoTitle);
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
			//−１つ目
			GUILayout.Box(txHowTo1);
			GUILayout.Space(50);
			//−-２つ目
			GUILayout.Box(txHowTo2);
			GUILayout.Space(40);
			//−３つ目
			GUILayout.Box(txHowTo3);
			GUILayout.Space(20);
			//−４つ目
			GUILayout.Box(txHowTo4);
			GUILayout.Space(60);
			//−−５つ目
			GUILayout.Box(txHowTo5);
			GUILayout.Space(30);
			//---６つ目
			GUILayout.Box(txHowTo6);
			GUILayout.Space(10);
	
			GUILayout.Box(txHowTo_piyo1);

			GUILayout.Space(30);
			//--７つ目
			GUILayout.Box(txHowTo7);
			GUILayout.Space(10);
			
			GUILayout.Box(txHowTo_piyo2);
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			
			
			
			GUILayout.Space(30);
			GUILayout.FlexibleSpace();
			
			Footer();
		}
		
		//準備画面
		if (Manager.vmode==GameMode.Prepare){
			GUILayout.Space(10);
			GUILayout.BeginHorizontal();
			
			GUILayout.Space(10);
			if (GUILayout.Button("","Close")) {
				Comm.PlaySound("sndButton");
				objManger.UnLoadDon();
				
				Manager.vmode=GameMode.Loading;
								//AdHook
				GameObject.Find("AdManager").SendMessage("ShowInterstitial");
				
			}
			GUILayout.FlexibleSpace();
			//TimeLimit Mode
			if (Manager.curStageData.useLimitTime) GUILayout.Box(Manager.curStageData.limitTime/60+ "" ,"LimitTime_" + Singleton.language);
			GUILayout.EndHorizontal();
			
			GUILayout.Space(Manager.curStageData.prepareTapToStartDistance);
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (Mathf.Sin(Time.time * 5) > 0) GUILayout.Box(txTapToStart,"TapToStart");
			else GUILayout.Box(string.Empty,"TapToStart");
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(5);
			if (GUILayout.Button("","Start")) {
				if (Manager.curStageData.stageName==StageName.Kyuu) Comm.PlaySound("sndChaim");
				else Comm.PlaySound("sndWhistleS");
				isvGiveUp = false;
				objManger.startMain(true);
			}
			GUILayout.FlexibleSpace();

			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Box(txSwipeToRotate);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(20);
			
			Footer();			
	
		}
		
		
		//Falling 画面
		if (Manager.vmode == GameMode.Main){
			GUILayout.Space(10);
			GUILayout.BeginHorizontal();

				if (nextPosition==0 || nextPosition==1) {
					GUILayout.FlexibleSpace();
					showFalledPiyo();
					GUILayout.Space(30);
					showScore();
				} else if (nextPosition==2) {
					GUILayout.Space(5);
					showNextPiyo("2");
					GUILayout.FlexibleSpace();
					showFalledPiyo();
					GUILayout.FlexibleSpace();
					showScore();
					
				} else if (nextPosition==3) {
					showScore();
					GUILayout.FlexibleSpace();
					showFalledPiyo();
					GUILayout.FlexibleSpace();
					showNextPiyo("2");
					GUILayout.Space(5);
					
				}

			GUILayout.EndHorizontal();
				
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
				if (nextPosition==1) {
					showStopButton();
					GUILayout.FlexibleSpace();
					showNextPiyo("");
					GUILayout.Space(10);
				} else if (nextPosition==0) {
					showNextPiyo("");
					GUILayout.FlexibleSpace();	
					showStopButton();
				} else if (nextPosition==2 || nextPosition==3) {
					showStopButton();
					GUILayout.FlexibleSpace();
				}
 
			GUILayout.EndHorizontal();
			
			//Footer
			Footer();
		}
		
		
		//ゲーム終了
		if (Manager.vmode == GameMode.GameOver){
			
			GUILayout.Space(10);
			GUILayout.BeginHorizontal();
			
			GUILayout.Space(10);
			//ベストスコアのマーク
			GUILayout.Box(txCrown1,"HighScore_Crown");
			GUILayout.Box(Manager.curStageData.highScore[0] + string.Empty,"HighScore");
			GUILayout.FlexibleSpace();
			
			showRanking();
			showLeadersBoard();
			showSNSButton();
			
			
			GUILayout.Space(10);
			GUILayout.EndHorizontal();
			
			GUILayout.BeginVertical();
			GUILayout.FlexibleSpace();
				
			GUILayout.Space(60);
			
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				GUILayout.BeginVertical();
					GUILayout.Box(txScore,"Score_Title");
					GUILayout.Box(Manager.score + string.Empty,"Score");
	
					GUILayout.Space(40);
	
				GUILayout.EndVertical();
				GUILayout.FlexibleSpace();
  
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (GUILayout.Button("","Retry")) {
				Comm.PlaySound("sndButton");
				objManger.startPrepare();
			}
			if (GUILayout.Button("","Title")) {
				Comm.PlaySound("sndButton");
				objManger.UnLoadDon();
				Manager.vmode=GameMode.Loading;
								//AdHook
				GameObject.Find("AdManager").SendMessage("ShowInterstitial");
				
			}
			
			
			showBombButton();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
				GUILayout.BeginVertical();
			
				GUILayout.Space(10);
				#if TWITTER
				showSNSButton2();
				#endif
			
				GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			
			if (wpManager.isEnable ) {
				GUILayout.BeginVertical();
					GUILayout.Space(30);
					//WP DISP
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						GUILayout.Box(txWpTitle);
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						GUILayout.Label(Manager.score + string.Empty,"wpFontM2");
						GUILayout.Label(" pt + BONUS ","wpFontS2");
						GUILayout.Space(5);
						GUILayout.Label(wpManager.pointBonus + string.Empty,"wpFontM2");
						GUILayout.Label(" pt =","wpFontS2");

						GUILayout.FlexibleSpace();					
					GUILayout.EndHorizontal();
					GUILayout.Space(5);
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						GUILayout.Box(Manager.curStageData.thumbImage,GUILayout.Width(50), GUILayout.Height(50));
					GUILayout.Label(string.Empty + wpManager.pointThisTime,"wpFontM");
					GUILayout.Label("pt","wpFontS");
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					
				GUILayout.EndVertical();
			}
			else{
				GUILayout.BeginVertical();
					GUILayout.Box(string.Empty,GUILayout.MinHeight(160));
				GUILayout.EndVertical();
			}
			
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.Space(110);
			GUILayout.FlexibleSpace();

			if (bdBanner!=null && GUILayout.Button(bdBanner.txBanner)) {
				Comm.PlaySound("sndButton");
				Application.OpenURL(bdBanner.url);
			}
			GUILayout.FlexibleSpace();
			if (GUILayout.Button("","Hide")) {
				Comm.PlaySound("sndButton");
				Manager.vmode = GameMode.GameOver2;
			}
			GUILayout.Space(10);
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			
			Footer();
			
			//ヒョウショク（３件目まで）
			if (1 <= Manager.crownNo && Manager.crownNo <=3) 	{
				if (Mathf.Sin(Time.time * 5) > 0) {

					if (Manager.crownNo==1) txCrown = txCrown1;
					else if (Manager.crownNo==2) txCrown = txCrown2;
					else if (Manager.crownNo==3) txCrown = txCrown3;

					GUI.DrawTexture(new Rect( (sw - fpw)/2+60, 220, fpw, fph ),txCrown);
				}
			}
			
			showSeal();
		}
		
		
		//ゲーム終了--２画面一覧
		if (Manager.vmode == GameMode.GameOver2){
			
			GUILayout.Space(10);
			GUILayout.BeginHorizontal();
			GUILayout.Space(10);
			GUILayout.Box(txCrown1,"HighScore_Crown");
			GUILayout.Box(Manager.curStageData.highScore[0] + string.Empty,"Font_M");
			GUILayout.FlexibleSpace();
			GUILayout.Label(Manager.score + string.Empty,"Score_M");


			GUILayout.EndHorizontal();
			
			GUILayout.FlexibleSpace();
			
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				
				showBombButton();
				if (GUILayout.Button("","Hide")) {
					Comm.PlaySound("sndButton");
					Manager.vmode = GameMode.GameOver;
				}			
			GUILayout.Space(10);
			GUILayout.EndHorizontal();
			Footer();
		}
		
		//Ranking
		if (Manager.vmode == GameMode.Ranking){
			GUILayout.Space(10);
			GUILayout.BeginHorizontal();
			
			GUILayout.Space(10);
			if (GUILayout.Button("","Close")) {
				Comm.PlaySound("sndButton");
				Manager.vmode = (GameMode) bmode;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.FlexibleSpace();
	
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Box("STAGE " + (Manager.curStageNo+1),"Ranking_Title");
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			
			GUILayout.Space(10);
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
				GUILayout.Box("Personal Ranking","Ranking_Title");
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
				GUILayout.Box(".............................................................","Ranking_Title");
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();

			
			GUILayout.Space(10);
			
			for (i=0; i<=(Manager.curStageData.highScore.Length-1);i++){
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();

				//スコアによって、王冠表示
				bool isShown = true;
		
				if (Mathf.Sin(Time.time * 5) > 0)
					if (Manager.crownNo == i+1) isShown = false;
				
				if (isShown){
					if (i==0) GUILayout.Box(txCrown1,"Ranking_Crown");
					else if (i==1) GUILayout.Box(txCrown2,"Ranking_Crown");
					else if (i==2) GUILayout.Box(txCrown3,"Ranking_Crown");
					else GUILayout.Box("No."+(i+ 1),"Ranking_FontNo");
				}
				else if (i<=2)GUILayout.Box(string.Empty,"Ranking_Crown");
				else GUILayout.Box(string.Empty,"Ranking_FontNo");

				
				//順位と得点
				if (i<=2) GUILayout.Box(Manager.curStageData.highScore[i]+ string.Empty,"Ranking_ScoreM");
				else GUILayout.Box(Manager.curStageData.highScore[i]+ string.Empty,"Ranking_ScoreS");
				
				//称号
				if (i<=2) {
					int j;
					j = 0;
					for (j=0;j<=Manager.curStageData.seal.Length-1;j++){
						if (Manager.curStageData.highScore[i]<=Manager.curStageData.sealValue[j]){
							GUILayout.Box(Manager.curStageData.seal_s[j],"seal_small");
							break;
						}
					}
				}
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				
				if (i==2 ) GUILayout.Space(20);
			}

			GUILayout.Space(100);
			GUILayout.FlexibleSpace();
			
			Footer();
		}
		
		if (Manager.vmode == GameMode.Loading){
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();

				GUILayout.Label("Now Loading...","wpFontS");

				GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();			
			GUILayout.FlexibleSpace();
			Footer();

		}		
		
			
		
		GUILayout.EndArea();
	}
	
	
	public void Footer(){
		GUILayout.Space(78);			
		GUILayout.Box(string.Empty,"Footer");
	}

	
	public void DrawTexture(float x ,float y, Texture2D tx,float Scale ){
		GUI.DrawTexture(new Rect(x,y,tx.width*Scale,tx.height*Scale),tx);

	}
	
	
		
	public void showSeal(){
		
		if (isvSeal && Manager.curStageData.seal[sealNo]) GUI.DrawTexture(new Rect((sw - 160)/2 + 200, 210, 160, 160 ),Manager.curStageData.seal[sealNo]	);
		
 
	}


	
	public void showNextPiyo(string d){
		if (Manager.isNextOrange) GUILayout.Box(txNext2,"BigPiyo"+d);
		else GUILayout.Box(txNext1,"BigPiyo"+d);
	}
	
	
	
	public void showFalledPiyo(){
		GUILayout.BeginVertical();
		
		if (Manager.piyoFallNum > 10) i = 10;
		else if (Manager.piyoFallNum < 0 ) i = 0;
		else i = Manager.piyoFallNum;
		
		GUILayout.Box(txFalledPiyos[i],"MiniPiyo");
		showTimeLimit();

		
		GUILayout.EndVertical();
	}
	
	public void showTimeLimit(){
		//TimeLimitMode
		if (Manager.curStageData.useLimitTime) {
			int timeLeft;
			timeLeft = 0;
			timeLeft = Manager.curStageData.limitTime - (int)(Time.realtimeSinceStartup - Manager.startTime);
			
			int timeLeft2=(int) (timeLeft/60f);
			
			string ss= (timeLeft - timeLeft2*60) + string.Empty;
			if (ss.Length==1) ss = "0" + ss;
			
			GUILayout.Box(timeLeft2 + ":" + ss,"LimitTime");
			if (timeLeft<=0) StartCoroutine(objManger.GameOver());
		}		
	}
	
	public void showScore(){
		GUILayout.Label(Manager.piyoNum-Manager.piyoFallNum + string.Empty,"Score_M");
	}
	
	
	
	public void showStopButton(){
		if (isvGiveUp) {
			//Give Upボタンと左と右用
			
			if (nextPosition==0){
				if (GUILayout.Button("","GiveUp")){
					isvGiveUp = false;
					StartCoroutine(objManger.GameOver());
				}
				if (GUILayout.Button("","Close2")){
					Comm.PlaySound("sndButton");
					isvGiveUp = false;
				}
			}
			
			//for RIGHT HAND
			if (nextPosition==1 || nextPosition==2 || nextPosition==3){
				if (GUILayout.Button("","GiveUp")){
					isvGiveUp = false;
					StartCoroutine(objManger.GameOver());
				}
			}

		} else {
			if (GUILayout.Button("","Stop")){
				Comm.PlaySound("sndButton");
				isvGiveUp = true;
			}
		}
	}
	
	
	
	public void showBombButton(){
		if (!Manager.isBombed && GUILayout.Button("","Bomb")) {
			Manager.isBombed = true;
			Comm.PlaySound("sndBomb");
			
			//FallenPiyos
			foreach (GameObject goFallenPiyos in GameObject.FindGameObjectsWithTag("Piyo")) {
				int i=0;
				Component[] joints = goFallenPiyos.GetComponents(typeof(FixedJoint));

				for (i=0;i<joints.Length;i++){
					Destroy(joints[i]);
					
				}
				
				goFallenPiyos.rigidbody.AddForce(new Vector3(0,800,0));
			}
			Instantiate(parBomb,new Vector3(0, 0.7f, 0), Quaternion.identity);
			StartCoroutine(objManger.fallBigPiyo(Manager.score));
		}

	}
	
	public void showLeadersBoard(){
		//Gamecenter for Ranking
		if (Singleton.isEnableGameCenter && GUILayout.Button("","GameCenter")) {
			Comm.PlaySound("sndButton");
			Binding.ShowLeadersBoard(Manager.curStageNo+1);
		}
	}
	
	public void showRanking(){
		if (GUILayout.Button("","Ranking")) {
			Comm.PlaySound("sndButton");
			bmode = (int)Manager.vmode;
			Manager.vmode = GameMode.Ranking;
			
		}
	
	}
	
	
	
	public void showSNSButton(){
		string tweet = string.Empty;
		string url = WWW.EscapeURL(purl);
		
		if (GUILayout.Button("","Twitter")) {
			string bunrui="_jp";
			if (Singleton.language!="ja") bunrui = "_en";
			
			Comm.PlaySound("sndButton");
			tweet = getTweet();
			tweet = WWW.EscapeURL(tweet);
			
			
			Application.OpenURL("http://twitter.com/intent/tweet?text="+ tweet + "&url=" + url + "&via=samplegame" + bunrui);
		}
		
		if (GUILayout.Button("","FaceBook")) {
			Comm.PlaySound("sndButton");
			Application.OpenURL("http://www.facebook.com/sharer/sharer.php?u=" + url);
			
		}
		
				
		
	}
	
	public void showSNSButton2(){
		string tweet = string.Empty;
		string url = WWW.EscapeURL(purl);
		
		if (GUILayout.Button("","Twitter2"+lang)) {
			string bunrui="_jp";
			if (Singleton.language!="ja") bunrui = "_en";
			
			Comm.PlaySound("sndButton");
			tweet = getTweet();
			tweet = WWW.EscapeURL(tweet);
			
			Application.OpenURL("http://twitter.com/intent/tweet?text="+ tweet + "&url=" + url + "&via=samplegame" + bunrui);
		}
	}
	
	public string getTweet(){
		string platformText = string.Empty;
		if (Application.platform==RuntimePlatform.IPhonePlayer) platformText="iPhone";
		else if (Application.platform==RuntimePlatform.Android) platformText="Android";
		
		if (Manager.vmode == GameMode.Title ) {
			
			if (Singleton.language=="ja") 
				return platformText + "アプリ【ぴよ盛り】";
			else 
				return platformText + " APP PIYOMORI ";
			
		} else if (Manager.vmode == GameMode.GameOver) {
			
			if (Singleton.language=="ja") 
				return platformText + "アプリ【ぴよ盛り】でひよこを" + Manager.score + "匹盛りました。称号：" + Manager.curStageData.seal_tw[sealNo] + " " + Manager.curStageData.twitter_tag_ja + " ";
			else 
				return platformText + " APP PIYOMORI " + "My Score:" + Manager.score + " Level:" + Manager.curStageData.seal_tw[sealNo]+ " " + Manager.curStageData.twitter_tag_en + " ";
		}
		
		else {
			
			return string.Empty;
			
		}
	}
}
