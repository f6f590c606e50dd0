/*
 * Runs one stage-based shooting game as a single MonoBehaviour. Start calls initStage,
 * SaveData.Load, changeStageM and startTitle in that order, and each step reads what the one
 * before it set. The mode then moves through Title, Prepare, Main, Waiting and GameOver by way of
 * startTitle, startPrepare, startMain, PiyoFalled and the GameOver coroutine. Update turns presses
 * into shots or camera drags. shoot picks bullet and accessory prefabs from curStageData by a
 * per-stage shot cycle. Most game state is public static (curStageData, vmode, score, piyoNum,
 * piyoFallNum, crownNo), so other classes can read and change it between these calls.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class Manager : MonoBehaviour
{
    /// <summary>
    /// Index into arrStageData, the enabled stages only, and not into arrStageDataAll.
    /// </summary>
    public static int curStageNo;
    public static StageData curStageData;
    /// <summary>
    /// Built by initStage from the enabled entries of arrStageDataAll, keeping their order.
    /// </summary>
    public static StageData[] arrStageData;
    public static int stageNum;
    /// <summary>
    /// Every stage, whether enabled or not; only entries with isEnable set reach arrStageData.
    /// </summary>
    public StageData[]  arrStageDataAll;
    /// <summary>
    /// Indexed by calendar month minus one in addAcce, so it needs twelve entries.
    /// </summary>
    public GameObject[] prefabAdd;
    /// <summary>
    /// Indexed by acceNumber 0 to 7 in fallBigPiyo, so it needs eight entries.
    /// </summary>
    public GameObject[] prefabBomb;
    public static int highScore;

    public UnityScript.Lang.Array arrBGM;
    public AudioSource bgmTitle;
    public AudioSource bgmMain;

    public GameObject objTarget;
    public GameObject objPiyo_Title;
    public static GameObject trsPiyo_Title;
    /// <summary>
    /// Camera angle in radians around the vertical axis. startTitle and startPrepare reset it to
    /// -PI/2, and rotateCamera changes it by drag distance.
    /// </summary>
    private float cameraDegree;

    /// <summary>
    /// Frame counter for updateCheck; it runs from 1 to 500 and then goes back to 0.
    /// </summary>
    private int ucount;

    /// <summary>
    /// Position of the current shot in the stage's cycle. startMain resets it, and shoot wraps it
    /// to 0 after 5 shots on Don and after 15 on the other stages.
    /// </summary>
    private int piyo_count;
    /// <summary>
    /// Set by getIsOrange to whether the shot after the one it checked is in the stage's orangeNo
    /// list.
    /// </summary>
    public static bool isNextOrange;
    public static int highScoreRecordMax = 10;

    private GameObject objCamera;
    public GameObject objGun;

    /// <summary>
    /// True only while a press that began in the bottom third of the screen is held.
    /// </summary>
    private bool isDragging;

    private Vector2 dragStart;

    public static int piyoNum;
    public static int piyoFallNum;
    /// <summary>
    /// The round ends when piyoFallNum reaches exactly this value.
    /// </summary>
    public static int piyoFallMax = 10;
    public static bool isSaved;

    /// <summary>
    /// Filled in by GameOver as shots minus falls; startMain clears it.
    /// </summary>
    public static int score;

    public static float volume;

    /// <summary>
    /// 0 picks the low bullet prefabs and skips most accessories, including the big end-of-round
    /// drop. 1 picks the high ones and turns the extras on.
    /// </summary>
    public static int piyoQuality;

    public static GameMode vmode;

    public static double startTime;

    public static bool isBombed;

    /// <summary>
    /// 1-based rank of the last score in the stage's high-score table, or 0 if it made no rank.
    /// createCrownPiyo reads objCrownPiyo[crownNo - 1].
    /// </summary>
    public static int crownNo;
    public GameObject[] objCrownPiyo;

    /// <summary>
    /// Accessories attached to the title model. Each is destroyed before it is replaced so only one
    /// of each kind exists.
    /// </summary>
    public static GameObject tmpAcce1;
    public static GameObject tmpAcce2;

    /// <summary>
    /// Loop counter shared by most loops in this class; each loop sets it to its start value before
    /// use.
    /// </summary>
    private int i;

    //Nowloading
    [SerializeField] private GameObject objNowloading;

    /// <summary>
    /// Init Stage
    /// </summary>
    public virtual void initStage()
    {
        // Two passes: first count the enabled stages to size the array, then copy them. For
        // enabled flags [true, false, true], stageNum is 2 and arrStageData is [all[0], all[2]].
        stageNum = 0;
        //stageData 
        for (i = 0; i <= arrStageDataAll.Length - 1; i += 1)
            if (arrStageDataAll[i].isEnable)
                stageNum++;

        arrStageData = new StageData[stageNum];
        var k = 0;
        for (i = 0; i <= arrStageDataAll.Length - 1; i += 1)
            if (arrStageDataAll[i].isEnable)
            {
                arrStageData[k] = arrStageDataAll[i];
                k++;
            }
    }

    /// <summary>
    /// タイトル画面でなぷのアクセ付ける
    /// </summary>
    public virtual void addAcce2TitlePiyo()
    {
        //消す
        if (tmpAcce1)
            Destroy(tmpAcce1);

        // Range with int bounds leaves out the upper bound, so k is a valid index from 0 to
        // Length-1. prefabTitleAcce needs at least one entry.
        var k = UnityEngine.Random.Range(0, curStageData.prefabTitleAcce.Length);
        // A null slot is allowed; that draw then shows no accessory.
        if (curStageData.prefabTitleAcce[k])
        {
            tmpAcce1 = (GameObject)Instantiate(curStageData.prefabTitleAcce[k], objPiyo_Title.transform.position, objPiyo_Title.transform.rotation);
            // Parenting makes the accessory follow the title model. The local scale is set after
            // parenting, so it is measured against the parent.
            tmpAcce1.transform.parent = objPiyo_Title.transform;
            tmpAcce1.transform.localScale = new Vector3(1,1,1);
        }
    }
    /// <summary>
    /// 弾変えたり、アクセつけたり
    /// </summary>
    public virtual void changeStageM()
    {

        // curStageNo must be a valid index of arrStageData, which initStage has to have built.
        curStageData = arrStageData[curStageNo];
        addAcce2TitlePiyo();

        // The old stage's sub accessory is removed even when the new stage has none.
        if (tmpAcce2)
            Destroy(tmpAcce2);

        if (curStageData.prefabTitleSubAcce)
        {
            tmpAcce2 = (GameObject)Instantiate(curStageData.prefabTitleSubAcce, objPiyo_Title.transform.position, objPiyo_Title.transform.rotation);
            tmpAcce2.transform.parent = objPiyo_Title.transform;
            tmpAcce2.transform.localScale = new Vector3(1, 1, 1);
        }

        // Rebinds prefabBullet to the new stage's low or high prefabs so shoot uses the right set.
        setBullet();
        
    }

    /// <summary>
    /// Starts the stage manager
    /// </summary>
    public virtual void Start()
    {
        // The camera must be found here before startTitle, because rotateCamera reads objCamera.
        objCamera = GameObject.FindGameObjectWithTag("MainCamera");
        objCamera.transform.LookAt(objTarget.transform);
        
        // initStage has to come before changeStageM, which indexes arrStageData. SaveData.Load
        // also runs first, so anything it restores is in place before the stage, bullets and
        // volume are applied.
        initStage();
        
        SaveData.Load();
        
        changeStageM();

        //初期化する（はず）
        startTitle();

        // Restarts the 500-frame cycle of updateCheck.
        ucount = 0;
        AudioListener.volume = volume;
        
        Binding.InitGameCenter();
    }
    
    /// <summary>
    /// Writes into the stage's own prefabBullet array slot by slot. prefabBulletLow and
    /// prefabBulletHigh need at least as many entries as prefabBullet.
    /// </summary>
    public static void setBullet()
    {
        for (var i = 0; i <= curStageData.prefabBullet.Length - 1; i += 1)
            if (piyoQuality==0)
                curStageData.prefabBullet[i] = curStageData.prefabBulletLow[i];
            else
                curStageData.prefabBullet[i] = curStageData.prefabBulletHigh[i];
    }

    /// <summary>
    /// Starts the title
    /// </summary>
    public virtual void startTitle()
    {
        // Mode is set first, so Update stops taking shots at once.
        vmode = GameMode.Title;
        
        
        // Removes the bullets left from a round before showing the title model.
        CleanupPiyo();
        // Hides the model of every enabled stage, not only the current one.
        for (i = 0; i < stageNum; i += 1)
            Comm.HideObject(arrStageData[i].prefabStageModel);
            
        Comm.ShowObject(objPiyo_Title);
        
        addAcce2TitlePiyo();
        // On the Kyuu stage this stops the chime that GameOver starts.
        if (curStageData.stageName == StageName.Kyuu)
            Comm.StopSound("sndChaim2");
            
        stopBGM(BgmTrack.Main);

        // With equal points rotateCamera adds no angle and only places the camera at -PI/2. That
        // sets x = radius times cos = 0 and z = -radius, looking at objTarget.
        cameraDegree = -Mathf.PI / 2;
        rotateCamera(new Vector3(0, 0, 0), new Vector3(0, 0, 0));

        isDragging = false;
        startBGM(BgmTrack.Title);
    }
    /// <summary>
    /// ゲーム画面表示、ゲーム後片付け
    /// </summary>
    public virtual void startPrepare()
    {
        // Stops the Kyuu chime that GameOver may have left playing.
        if (curStageData.stageName == StageName.Kyuu)
            Comm.StopSound("sndChaim2");
            
        stopBGM(BgmTrack.Title);
        
        CleanupPiyo();

        cameraDegree = -Mathf.PI / 2;
        rotateCamera(new Vector3(0, 0, 0), new Vector3(0, 0, 0));
        vmode = GameMode.Prepare;
        // Shows the current stage's model, which startTitle hid.
        Comm.ShowObject(curStageData.prefabStageModel);

        // Puts the lid back at the origin with no rotation, undoing the opening tween from an
        // earlier startMain.
        if (curStageData.prefabFutaModel)
        {
            curStageData.prefabFutaModel.transform.rotation = Quaternion.Euler(0, 0, 0);
            curStageData.prefabFutaModel.transform.position = new Vector3(0, 0, 0);
        }
        // Tells the stage model to reset itself through Unity's message system.
        curStageData.prefabStageModel.SendMessage("Reset");
        //include some hide and show game object

        for (i = 0; i <= curStageData.showOnPrepare.Length - 1; i += 1)
            if (curStageData.showOnPrepare[i])
                curStageData.showOnPrepare[i].SetActiveRecursively(true);

        for (i = 0; i <= curStageData.hideOnPrepare.Length - 1; i += 1)
            if (curStageData.hideOnPrepare[i])
                curStageData.hideOnPrepare[i].SetActiveRecursively(false);
      
        Comm.HideObject(objPiyo_Title);

    }

    /// <summary>
    /// Starts the main.
    /// </summary>
    public virtual void startMain(bool isOpenFuta)
    {
        // Mode becomes Main here, which lets Update shoot.
        vmode = GameMode.Main;
        // The lid opens only when the caller asks for it and the stage has one. The tween moves it
        // to (1, 1.5, 0) and turns it to (0, 0, 300) over one second. iTween then calls
        // futaRotated on this object, which hides it.
        if (isOpenFuta && curStageData.prefabFutaModel)
        {
            Comm.ShowObject(curStageData.prefabFutaModel);
            //蓋開けアニメーション
            tweenObject(curStageData.prefabFutaModel, new Vector3(1,1.5f,0), new Vector3(0,0,300),1,"futaRotated",gameObject);
        }
        // Per-round counters start again from zero.
        piyo_count = 0;
        isDragging = false;
        // Called with 0 for its side effect: isNextOrange then tells whether the first shot, count
        // 1, will be orange.
        getIsOrange(0);
        piyoNum = 0;
        piyoFallNum = 0;
        score = 0;
        // Pitch is reset because PiyoFalled raises it near the end of a round. The stage source
        // goes back to 1 and the shared source to 1.2.
        if (curStageData.bgmMain)
            curStageData.bgmMain.pitch = 1;
        else
            bgmMain.pitch = 1.2f;

        startBGM(BgmTrack.Main);
        // Real time since startup, so it is not affected by Time.timeScale.
        startTime = Time.realtimeSinceStartup;

        for (i = 0; i <= curStageData.showOnStartMain.Length - 1; i += 1)
            if (curStageData.showOnStartMain[i])
                curStageData.showOnStartMain[i].SetActiveRecursively(true);

        for (i = 0; i <= curStageData.hideOnStartMain.Length - 1; i += 1)
            if (curStageData.hideOnStartMain[i])
                curStageData.hideOnStartMain[i].SetActiveRecursively(false);
    }

    /// <summary>
    /// Destroy Piyo
    /// </summary>
    public virtual void CleanupPiyo()
    {
        // Destroy is deferred to the end of the frame, so the tagged objects still exist for the
        // rest of this frame.
        GameObject z;
        z = null;

        foreach (GameObject z_iter in GameObject.FindGameObjectsWithTag("Piyo"))
        {
            z = (GameObject)z_iter;
            Destroy(z);
        }
    }
    /// <summary>
    /// BGM再生開始
    /// </summary>
    public virtual void startBGM(BgmTrack s) =>
       getBGM(s).Play();
    /// <summary>
    /// Stops the BGM.
    /// </summary>
    public virtual void stopBGM(BgmTrack s) =>
        getBGM(s).Stop();

    /// <summary>
    /// Gets the BGM.
    /// </summary>
    public virtual AudioSource getBGM(BgmTrack s)
    {
        // Main prefers the stage's own source and falls back to the shared one. Any other track
        // gives the title source.
        AudioSource r;
        r = null;
        switch(s)
        {
            case BgmTrack.Title:
                r = bgmTitle;
                break;
            case BgmTrack.Main:
                if (curStageData.bgmMain)
                    r = curStageData.bgmMain;
                else
                    r = bgmMain;
                
                break;
            default:
                r = bgmTitle;
                break;
            
        }
        return r;
    }
    
    /// <summary>
    /// Updates the check.
    /// </summary>
    public virtual void updateCheck()
    {
        // Update calls this once per frame. At frames 250 and 500 it asks for Game Center sign-in
        // until that succeeds. At 500 it forces a garbage collection and resets, so the cycle
        // repeats every 500 frames.
        ucount++;
        if (ucount == 250 || ucount == 500)
            if (!Singleton.isEnableGameCenter)
                Singleton.isEnableGameCenter = Binding.isGameCenterAuth();
        if (ucount == 500)
        {
            GC.Collect();
            ucount = 0;
        }

    }

    /// <summary>
    /// Updates this instance.
    /// </summary>
    public virtual void Update()
    {
        updateCheck();
        Vector2 p;
        p = new Vector2();
        // Presses are handled only in Main and the two game-over modes; in GameOver modes they can
        // drag but not shoot.
        if (vmode == GameMode.Main || vmode == GameMode.GameOver || vmode == GameMode.GameOver2)
            if (Input.GetMouseButtonDown(0))
            {
                p = Input.mousePosition;
                // mousePosition y counts from the bottom. With a screen height of 1000, y above
                // 400 shoots and y below about 333 starts a drag. A press between the two does
                // nothing.
                if (p.y > Screen.height * 1.2f / 3)
                {
                    if (vmode == GameMode.Main)
                        shoot(p);
                }
                else
                    if (p.y < Screen.height / 3)
                {
                    isDragging = true;
                    dragStart = p;
                }
            }
            else
                if (Input.GetMouseButton(0))
            {
                // Each held frame turns the camera by the horizontal move since the last frame and
                // then moves dragStart up to now. This keeps the moves from adding up twice.
                if (isDragging)
                {
                    p = Input.mousePosition;
                    rotateCamera(dragStart, p);
                    dragStart = p;
                }

            }
            else
                    if (Input.GetMouseButtonUp(0))
                if (isDragging)
                    isDragging = false;

    }

    /// <summary>
    /// Shoot the bullet
    /// </summary>
    public virtual void shoot(Vector3 p)
    {
        // piyo_count drives the stage cycle below; piyoNum is the round total used for the score.
        GameObject tmp = null;
        piyo_count++;
        piyoNum++;
        Comm.PlaySound("sndPiyo");

        float c;
        float dNear = 0.1f;
        float d = -0.3f;
        // Maps tap height to gun height over the shooting band, with the highest drop dNear - d =
        // 0.4. With a screen height of 1000, a tap at y = 1000 gives c = 0 and gun y = 2.53. A tap
        // at y = 400 gives c = 0.4 and gun y = 2.13.
        c = (dNear - d) * (Screen.height - p.y) / (Screen.height - Screen.height * 1.2f / 3);

        float s2 = 2.53f - c;
        Vector3 v2 = objGun.transform.position;
        v2.y = s2;
        objGun.transform.position = v2;

        // Don uses a 5-shot cycle: orange counts get prefabBullet[1], and every shot goes through
        // addAcce.
        if (curStageData.stageName == StageName.Don)
        {
            if (getIsOrange(piyo_count))
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[1], objGun.transform.position, objGun.transform.rotation);
            else
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[0], objGun.transform.position, objGun.transform.rotation);
            

            if (piyo_count == 5)
                piyo_count = 0;

            addAcce(tmp);


        }
        else
            if (curStageData.stageName == StageName.Curry)
        {
            // The orange check uses the count before wrapping, so count 15 is checked as 15 and
            // the accessory branch below sees 0.
            if (getIsOrange(piyo_count))
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[1], objGun.transform.position, objGun.transform.rotation);
            else
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[0], objGun.transform.position, objGun.transform.rotation);
                        
            if (piyo_count == 15)
                piyo_count = 0;

            // At high quality, counts 1 and 11 get special accessory 0 plus a weighted sub
            // accessory, count 6 gets special accessory 1, and other counts go to addAcce. At low
            // quality only count 1 gets prefabSpAcceLow[0].
            if (piyoQuality == 1)
                if (piyo_count == 1 || piyo_count == 11)
            {
                instanciateAcce(tmp, curStageData.prefabSpAcce[0]);
                addSubAcce(tmp);

            }

            else
                    if (piyo_count == 6)
                instanciateAcce(tmp, curStageData.prefabSpAcce[1]);
            else
                addAcce(tmp);
            else if (piyo_count == 1)
                instanciateAcce(tmp, curStageData.prefabSpAcceLow[0]);

        }
        else
                if (curStageData.stageName == StageName.Kyuu)
        {
            if (getIsOrange(piyo_count))
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[1], objGun.transform.position, objGun.transform.rotation);
            else
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[0], objGun.transform.position, objGun.transform.rotation);
            

            if (piyo_count == 15)
                piyo_count = 0;

            // At high quality, count 1 gets special accessory 0 plus a sub accessory, count 7 gets
            // special accessory 1, and others use addAcce. At low quality the else branches belong
            // to the inner ifs, so no accessory is added.
            if (piyoQuality == 1)
                if (piyo_count == 1)
            {
                instanciateAcce(tmp, curStageData.prefabSpAcce[0]);
                addSubAcce(tmp);
            }
            else
                    if (piyo_count == 7)
                instanciateAcce(tmp, curStageData.prefabSpAcce[1]);
            else
                addAcce(tmp);

        }
        else
                    if (curStageData.stageName == StageName.Tako)
        {
            if (getIsOrange(piyo_count))
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[1], objGun.transform.position, objGun.transform.rotation);
            else
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[0], objGun.transform.position, objGun.transform.rotation);
            
            if (piyo_count == 15)
                piyo_count = 0;
            if (piyoQuality == 1)
                if (piyo_count == 1)
            {
                instanciateAcce(tmp, curStageData.prefabSpAcce[0]);
                addSubAcce(tmp);
            }
            else
                        if (piyo_count == 7)
                instanciateAcce(tmp, curStageData.prefabSpAcce[1]);
            else
                    addAcce(tmp);

        }
        else
                        if (curStageData.stageName == StageName.Cake)
        {
            // On Cake, an orange shot at high quality is prefabSpAcce[2] itself instead of the
            // orange bullet.
            if (getIsOrange(piyo_count))
                if (piyoQuality == 1)
                    tmp = (GameObject)Instantiate(curStageData.prefabSpAcce[2], objGun.transform.position, objGun.transform.rotation);
                else
                    tmp = (GameObject)Instantiate(curStageData.prefabBullet[1], objGun.transform.position, objGun.transform.rotation);
            else
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[0], objGun.transform.position, objGun.transform.rotation);
         
            bool re;
            re = false;
            // Checks the same count again before it wraps, so it returns the same result as the
            // check above.
            re = getIsOrange(piyo_count);
            if (piyo_count == 15)
                piyo_count = 0;

            if (piyoQuality == 1)
                if (piyo_count == 1)
            {
                instanciateAcce(tmp, curStageData.prefabSpAcce[0]);
                addSubAcce(tmp);
            }
            else
                            if (piyo_count == 7)
                instanciateAcce(tmp, curStageData.prefabSpAcce[1]);
            else 
            {
                // Orange shots on Cake skip the random accessory; special counts 1 and 7 still get
                // theirs.
                if (!(re))
                    addAcce(tmp);
            }
        }
        else
                            if (curStageData.stageName == StageName.Pizza)
        {
            if (getIsOrange(piyo_count))
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[1], objGun.transform.position, objGun.transform.rotation);
            else
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[0], objGun.transform.position, objGun.transform.rotation);
            
            if (piyo_count == 15)
                piyo_count = 0;

            if (piyoQuality == 1)
                if (piyo_count == 1)
            {
                int rand;
                // Range(1, 20) gives 1 to 19, so count 1 has a 1 in 19 chance of getting only
                // prefabSpAcce[2] instead of accessory 0 plus a sub accessory.
                rand = UnityEngine.Random.Range(1, 20);
                if (rand == 10)
                    instanciateAcce(tmp, curStageData.prefabSpAcce[2]);
                else
                {
                    instanciateAcce(tmp, curStageData.prefabSpAcce[0]);
                    addSubAcce(tmp);
                }
            }
            else
                                if (piyo_count == 7)
                instanciateAcce(tmp, curStageData.prefabSpAcce[1]);
            else
                addAcce(tmp);

        }
        else
                                if (curStageData.stageName == StageName.Ramen)
        {
            if (getIsOrange(piyo_count))
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[1], objGun.transform.position, objGun.transform.rotation);
            else
                tmp = (GameObject)Instantiate(curStageData.prefabBullet[0], objGun.transform.position, objGun.transform.rotation);
            if (piyo_count == 15)
                piyo_count = 0;
            if (piyoQuality == 1)
                if (piyo_count == 1)
            {
                instanciateAcce(tmp, curStageData.prefabSpAcce[0]);
                addSubAcce(tmp);
            }

            else
                                    if (piyo_count == 7)
                instanciateAcce(tmp, curStageData.prefabSpAcce[1]);
            else
                addAcce(tmp);
        }
        //タッチした位置
        Vector3 P;
        // The tap is put at depth 0.05 in front of the camera and turned into a world point. The
        // aim is the direction from this manager's position to it.
        P = Input.mousePosition;
        P.z = 0.05f;
        Vector3 transP;
        transP = Camera.main.ScreenToWorldPoint(P);
        //方向ベクトル
        Vector3 V;
        V = (transP - transform.position).normalized;
        // y is replaced after normalizing, so every shot climbs. The vector is not normalized
        // again, so the speed from V * 4 changes a little with aim.
        V.y = 0.6f;
        tmp.rigidbody.velocity = V * 4;
    }

    /// <summary>
    /// Gets true if is orange.
    /// </summary>
    public virtual bool getIsOrange(int n)
    {
        // Two scans of orangeNo: one for n itself, which is returned, and one for n + 1, which
        // goes to isNextOrange. With orangeNo = [3, 10] and n = 2, it returns false and sets
        // isNextOrange to true.
        bool r;
        bool isOrange;
        r = false;
        isOrange = false;
        for (i = 0; i < curStageData.orangeNo.Length; i += 1)
            if (n == curStageData.orangeNo[i])
        {
            isOrange = true;
            break;
        }

        for (i = 0; i < curStageData.orangeNo.Length; i += 1)
            if (n + 1 == curStageData.orangeNo[i])
        {
            r = true;
            break;
        }

        isNextOrange = r;
        return isOrange;
    }

    /// <summary>
    /// Instanciates the accessory.
    /// </summary>
    public virtual GameObject instanciateAcce(GameObject bullet, GameObject acce)
    {
        // A null prefab creates nothing and returns null. Otherwise the accessory spawns at the
        // bullet's pose and becomes its child so it travels with it.
        GameObject r;
        r = null;
        if (acce)
        {
            r = (GameObject)Instantiate(acce, bullet.transform.position, bullet.transform.rotation);
            r.transform.parent = bullet.transform;
        }

        return r;
    }

    /// <summary>
    /// Adds the sub accessory.
    /// </summary>
    public virtual void addSubAcce(GameObject bullet)
    {
        int randAcce;
        randAcce = default(int);
        // prefabSubAccePer holds rising running totals. A draw from 1 to the last total (the +1
        // because Range leaves out max) picks the first slot whose total is at least the draw. For
        // [50, 80, 100], the draw 65 picks slot 1, and the odds are 50, 30 and 20 percent.
        if (curStageData.prefabSubAccePer.Length != 0)
        {
            randAcce = UnityEngine.Random.Range(1,curStageData.prefabSubAccePer[curStageData.prefabSubAccePer.Length-1]+1);

            for (i = 0; i <= curStageData.prefabSubAccePer.Length-1; i += 1)
                if (randAcce<=curStageData.prefabSubAccePer[i])
                {
                    // prefabSubAcce must line up with prefabSubAccePer. A null prefab in the
                    // chosen slot means no sub accessory.
                    if(curStageData.prefabSubAcce[i])
                        instanciateAcce(bullet, curStageData.prefabSubAcce[i]);
                    break;
                }
        }
    }

    /// <summary>
    /// Adds the accessory.
    /// </summary>
    public virtual void addAcce(GameObject bullet)
    {
        // Low quality adds nothing here.
        if (piyoQuality == 1)
        {
            // randPosi is 1 to 5. Values 2 to 4 (60 percent) make a weighted pick from
            // prefabAccePer by the same running-total rule as addSubAcce. Value 5 (20 percent)
            // uses the month prefab, and 1 adds nothing.
            var randPosi = UnityEngine.Random.Range(1,6);

            int randAcce;
            randAcce = default(int);

            int month;
            month = default(int);
            if (randPosi >= 2 && randPosi <= 4)
            {
                if (curStageData.prefabAccePer.Length != 0)
                {
                    randAcce = UnityEngine.Random.Range(1,curStageData.prefabAccePer[curStageData.prefabAccePer.Length-1]+1);

                    for (i = 0; i <= curStageData.prefabAccePer.Length-1; i += 1)
                        if (randAcce<=curStageData.prefabAccePer[i])
                    {
                        if (curStageData.prefabAcce[i])
                            instanciateAcce(bullet, curStageData.prefabAcce[i]);
                        break;
                    }
                }
            }
            else
                if (randPosi == 5)
            {
                // Month is 1 to 12, so prefabAdd is indexed 0 to 11; March uses prefabAdd[2].
                month = DateTime.Now.Month;
                if (prefabAdd[month - 1])
                    instanciateAcce(bullet, prefabAdd[month - 1]);

            }
        }
    }

    /// <summary>
    /// function when piyo fall object (collider) enter in collider
    /// </summary>
    public virtual void PiyoFalled(Collider coll)
    {
        // Every fall is destroyed and counted, even outside Main, so falls during GameOver's wait
        // still lower the score.
        Destroy(coll.gameObject);
        piyoFallNum++;
        if (vmode == GameMode.Main)
        {
            // Exact equality starts GameOver once. GameOver then leaves Main mode, so later falls
            // do nothing here.
            if (piyoFallNum == piyoFallMax)
                StartCoroutine_Auto(GameOver());
            else
                Comm.PlaySound("sndWhistleS");

            // Two falls before the limit (8 of 10), the music speeds up by 0.2 over the pitch
            // startMain set. The else belongs to the inner if.
            if (piyoFallNum == piyoFallMax - 2)
                if (curStageData.bgmMain)
                curStageData.bgmMain.pitch = 1.2f;
            else
                bgmMain.pitch = 1.4f;
                

        }
    }
    /// <summary>
    /// function after game finish
    /// </summary>
    public virtual IEnumerator GameOver()
    {
        UnityScript.Lang.Array highScoreList;

        isDragging = false;
        // Waiting stops shooting in Update and stops PiyoFalled from reacting during the pauses
        // below.
        vmode = GameMode.Waiting;
        MianGUI.changeBanner();
        if (curStageData.stageName == StageName.Kyuu)
        {
            Comm.StopSound("sndChaim");
            Comm.PlaySound("sndChaim2");
        }
        else
            Comm.PlaySound("sndWhistleL");

        stopBGM(BgmTrack.Main);

        isBombed = false;
        crownNo = 0;

        // During these 3 seconds, bullets still falling are counted before the score is taken.
        yield return new WaitForSeconds(3);

        // For 30 shots and 10 falls, the score is 20.
        score = piyoNum - piyoFallNum;

        // Submits to leaderboard curStageNo + 1, only when the score at least matches the stage's
        // current best and Game Center is enabled.
        if (score >= curStageData.highScore[0] && Singleton.isEnableGameCenter)
            Binding.SendScore(score, curStageNo + 1);
        // highScore is kept in falling order, so the first slot the score reaches gives the rank.
        // With [50, 40, 30], a score of 45 gives crownNo 2 and a score of 10 gives 0.
        for (i = 0; i <= curStageData.highScore.Length - 1; i += 1)
            if (score >= curStageData.highScore[i])
            {
                crownNo = i + 1;
                break;
            }
        // Adds the new score to a copy of the table, sorts it in falling order and keeps the top
        // Length entries. [50, 40, 30] with 45 becomes [50, 45, 40].
        highScoreList = new UnityScript.Lang.Array(curStageData.highScore.Length + 1);
        for (i = 0; i <= curStageData.highScore.Length - 1; i += 1)
            highScoreList[i] = curStageData.highScore[i];

        highScoreList[curStageData.highScore.Length] = score;

        highScoreList.sort();
        highScoreList.reverse();
        for (i = 0; i <= curStageData.highScore.Length - 1; i += 1)
            curStageData.highScore[i] = System.Convert.ToInt32(highScoreList[i]);

        MianGUI.sealNo = 0;
        // Takes the first seal whose value is at least the score; if none is, sealNo stays 0. The
        // loop runs for seal.Length, so sealValue and wpBonusPoint need at least that many
        // entries.
        for (i = 0; i <= curStageData.seal.Length - 1; i += 1)
        {
            Debug.Log("seal[" + i + "]" + curStageData.sealValue[i]);
            if (score <= curStageData.sealValue[i])
            {
                MianGUI.sealNo = i;
                if (wpManager.isEnable)
                {
                    wpManager.pointBonus = curStageData.wpBonusPoint[i];
                    wpManager.pointThisTime = score + wpManager.pointBonus;
                    wpManager.addPoint(score + curStageData.wpBonusPoint[i]);
                }

                break;
            }
        }
        Debug.Log(MianGUI.sealNo);
        // Saves after the high-score table and points are updated.
        SaveData.Save();


        // The seal is hidden until one second later. The sound there plays only if the mode is
        // still GameOver after the wait.
        MianGUI.isvSeal = false;
        vmode = GameMode.GameOver;
        if (crownNo == 1)
            Comm.PlaySound("sndCongraturation");

        yield return new WaitForSeconds(1);

        if (vmode == GameMode.GameOver)
            Comm.PlaySound("sndTsuzumi");
        MianGUI.isvSeal = true;
    }

    /// <summary>
    /// Rotates the camera.
    /// </summary>
    public virtual void rotateCamera(Vector2 p1, Vector2 p2)
    {
        //角度を求める
        cameraDegree += (p1.x - p2.x)/100;

        float x;
        float z;
        float sum;

        // The camera's distance from the vertical axis stays the same and only its angle changes.
        // Height is left as it is. A drag of 100 pixels to the left adds 1 radian.
        x = objCamera.transform.position.x;

        z = objCamera.transform.position.z;
        sum = Mathf.Sqrt(x * x + z * z);
        float n;
        n = sum * Mathf.Cos(cameraDegree);

        Vector3 v0 = objCamera.transform.position;
        v0.x = n;
        objCamera.transform.position = v0;
        float m;
        m = sum * Mathf.Sin(cameraDegree);
        Vector3 v1 = objCamera.transform.position;
        v1.z = m;
        objCamera.transform.position = v1;
        objCamera.transform.LookAt(objTarget.transform);
    }
	
    /// <summary>
    /// 蓋開け、蓋閉め、タイトル定位置移動 等
    /// </summary>
    public virtual void tweenObject(GameObject obj, Vector3 p, Vector3 r, float sec, string funcName, GameObject target)
    {
        // Rotation and movement run together over sec seconds. After the move ends, iTween sends
        // funcName to target.
        iTween.RotateTo(
            obj,
            r,  //rotation
            sec
        );
        iTween.MoveTo(
            obj,
            new Hashtable(){
                { "position", p },
                { "time", sec },
                { "oncomplete",funcName},
                { "oncompletetarget",target}
            }
        );
    }

    /// <summary>
    /// The same tween with no callback when it ends.
    /// </summary>
    public virtual void tweenObject(GameObject obj, Vector3 p, Vector3 r, float sec)
    {
        iTween.RotateTo(
            obj,
            r,  //rotation
            sec
        );
        iTween.MoveTo(
            obj,
            new Hashtable(){
                { "position", p },
                { "time", sec }
            }
        );
    }
    /// <summary>
    /// 蓋移動終了後の消去
    /// </summary>
    public virtual void futaRotated()
    {
        // Runs when the lid tween from startMain ends and hides the opened lid.
        if (curStageData.prefabFutaModel)
            Comm.HideObject(curStageData.prefabFutaModel);
    }
    
    /// <summary>
    /// The height comes from a random integer from 5 to 39 instead of the y argument, with a random
    /// turn from 0 to 359 degrees. crownNo must be from 1 to objCrownPiyo.Length.
    /// </summary>
    public virtual void createCrownPiyo(float x,float y,float z)
    {
        int r;
        int r2;
        r = UnityEngine.Random.Range(5, 40);
        r2 = UnityEngine.Random.Range(0, 360);
        Instantiate(
            objCrownPiyo[crownNo - 1],
            new Vector3(x, r, z),
            Quaternion.Euler(0, r2, 0)
        );

    }

    /// <summary>
    /// Runs only at high quality. Each step checks again that a results mode (GameOver, GameOver2
    /// or Ranking) is still shown, and stops the effects if the player has left it.
    /// </summary>
    public virtual IEnumerator fallBigPiyo(int d)
    {
        if (piyoQuality == 1)
        {
            bool isFall = true;
            GameObject objPiyo = null;
            GameObject objAcce = null;
            int acceNumber = 0;
            float scale = 0;
            // A top-three score drops 13 crown models in a cross and diagonal pattern 0.5 and 1
            // units around the centre after 2 seconds. Up to three sword sounds follow, 0.45
            // seconds apart.
            if (1 <= crownNo && crownNo <= 3 && score >= 0)
            {
                yield return new WaitForSeconds(2);

                if (isFall && (vmode == GameMode.GameOver || vmode == GameMode.GameOver2 || vmode == GameMode.Ranking))
                {
                    float offsetSmall = 0.5f;
                    float offsetLarge = 1;
                    createCrownPiyo(0, 10, 0);
                    createCrownPiyo(-offsetSmall, 10, 0);
                    createCrownPiyo(-offsetLarge, 10, 0);
                    createCrownPiyo(offsetSmall, 10, 0);
                    createCrownPiyo(offsetLarge, 10, 0);
                    createCrownPiyo(0, 10, -offsetSmall);
                    createCrownPiyo(0, 10, -offsetLarge);
                    createCrownPiyo(0, 10, offsetSmall);
                    createCrownPiyo(0, 10, offsetLarge);
                    createCrownPiyo(offsetSmall, 10, offsetSmall);
                    createCrownPiyo(-offsetSmall, 10, -offsetSmall);
                    createCrownPiyo(offsetSmall, 10, -offsetSmall);
                    createCrownPiyo(-offsetSmall, 10, offsetSmall);
                    yield return new WaitForSeconds(0.45f);

                    if (vmode == GameMode.GameOver || vmode == GameMode.GameOver2 || vmode == GameMode.Ranking)
                        Comm.PlaySound("sndSword2");
                    if (vmode == GameMode.GameOver || vmode == GameMode.GameOver2 || vmode == GameMode.Ranking)
                    {
                        yield return new WaitForSeconds(0.45f);
                        Comm.PlaySound("sndSword1");
                    }
                    if (vmode == GameMode.GameOver || vmode == GameMode.GameOver2 || vmode == GameMode.Ranking)
                    {
                        yield return new WaitForSeconds(0.45f);
                        Comm.PlaySound("sndSword2");
                    }
                }
            }
            if (isFall && (vmode == GameMode.GameOver || vmode == GameMode.GameOver2 || vmode == GameMode.Ranking))
            {
                // With the crown step fully played, the big drop comes 2 + 3 × 0.45 + 2.65 = 6
                // seconds in; without it, after 4 seconds.
                if (1 <= crownNo && crownNo <= 3 && score >= 0)
                    yield return new WaitForSeconds(2.65f);
                else
                    yield return new WaitForSeconds(4);

                // d must be one of the eight listed codes, which give accessory indexes 0 to 7.
                // Any other value cancels the drop.
                int code = d;
                if (code == 33)
                    acceNumber = 0;
                else if (code == 44)
                    acceNumber = 1;
                else if (code == 55)
                    acceNumber = 2;
                else if (code == 66)
                    acceNumber = 3;
                else if (code == 77)
                    acceNumber = 4;
                else if (code == 88)
                    acceNumber = 5;
                else if (code == 99)
                    acceNumber = 6;
                else if (code == 111)
                    acceNumber = 7;
                else
                    isFall = false;
                if (isFall)
                    if (vmode == GameMode.GameOver || vmode == GameMode.GameOver2 || vmode == GameMode.Ranking)
                {
                    // Spawns the stage's first bullet upside down at (0, 5, 0) with the matching
                    // prefabBomb accessory. It gets mass 800 and a scale of 3.6 + 0.2 × index, so
                    // index 7 gives 5.0.
                    objPiyo = (GameObject)Instantiate(
                        curStageData.prefabBullet[0],
                        new Vector3(0, 5, 0),
                        Quaternion.Euler(0, 0, 180)
                    );
                    objAcce = (GameObject)Instantiate(prefabBomb[acceNumber], objPiyo.transform.position, objPiyo.transform.rotation);
                    objAcce.transform.parent = objPiyo.transform;
                    objPiyo.transform.rigidbody.mass = 800;
                    scale = 3.6f + 0.2f * acceNumber;
                    objPiyo.transform.localScale = new Vector3(scale, scale, scale);
                }
            }
        }
    }

	// Message when StageObject is clicked.
    public virtual void LoadDon()
    {
        // The loading object is turned on and off inside this one call, so the load runs without
        // waiting for a frame.
        objNowloading.SetActive(true);
        curStageData.prefabStageModel = (GameObject)Instantiate(
            Resources.Load("Don/" + curStageData.stageName),
            Vector3.zero,
            Quaternion.identity
        );
        // The lid is found as a child named Futa, so the lid checks in startPrepare and startMain
        // see it.
        curStageData.prefabFutaModel = curStageData.prefabStageModel.transform.FindChild("Futa").gameObject;
        // Frees assets that nothing references any longer after the load.
        Resources.UnloadUnusedAssets();
        objNowloading.SetActive(false);
    }

   	// Message when StageObject is clicked.
    public virtual void UnLoadDon()
    {
        objNowloading.SetActive(true);
        // The references are cleared after Destroy, so the lid checks elsewhere treat the stage as
        // having no lid until LoadDon runs again.
        Destroy(curStageData.prefabStageModel);
        Destroy(curStageData.prefabFutaModel);
        curStageData.prefabStageModel = null;
        curStageData.prefabFutaModel = null;
        Resources.UnloadUnusedAssets();
        objNowloading.SetActive(false);
    }
}
