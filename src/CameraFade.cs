using UnityEngine;

[System.Serializable]
public class CameraFade : MonoBehaviour{
    public Texture2D fadeOutTexture;	// フェードアウトのオーバーレイ画像
    public float     fadeSpeed = 0.3f;	// オーバーレイ画像の透明度が変化する速度
    public int       drawDepth = -1000;	// テクスチャの深度(順序を制御)
	
    /// <summary>
    /// Moves by fadeSpeed per second in OnGUI's repaint pass and is clamped to 0..1; at 0.3 a full fade takes
    /// about 3.3 seconds.
    /// </summary>
    private float    alpha = 1.0f;		// テクスチャに与える透明度の設定に使用する(ゼロから1)0:黒、1:透過
    /// <summary>
    /// Together with alpha 1, this makes the overlay start fully opaque and fade away when the
    /// scene opens.
    /// </summary>
    private int      fadeDir = -1;		// フェード方向スプラッシュシーンでフェードアウトさせたいため-1とする。

    // OnGUIはレンダリングかレイアウトイベント中に複数フレームに渡って呼ばれます(GUI Scriptingを見てください）。
    virtual public void OnGUI(){
        // フェード速度と時間の関数であるaを作る
        if (Event.current.type == EventType.Repaint) alpha += fadeDir * fadeSpeed * Time.deltaTime;  
        // Clamp関数でaを編集し、alpha変数内で編集された値を保持する
        alpha = Mathf.Clamp01(alpha);   

        // GUIを初期化しテクスチャの透明度、色、格適用深度を設定することでレンダリングされているアルファ値を
        // それからフェードをするために使われる時間量を徐々に変化しなければならない
        Color color = GUI.color;
        color.a = alpha;
        GUI.color = color;              // GUIテクスチャをレンダリングする
        // Lower depth draws on top, so -1000 keeps the overlay above other OnGUI drawing.
        GUI.depth = drawDepth;          // GUIテクスチャに深度をレンダリングする
        GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), fadeOutTexture);   // テクストを画面にレンダリングする
    }

    // フェードインさせたいときは、フェード方向を(-1)にします。初期値も(-1)です。
    virtual public void fadeIn(){
        fadeDir = -1; 
    }

    // フェードアウトさせたいときは、(1)掛けて起動させてください。
    virtual public void fadeOut(){
        fadeDir = 1;
    }
    virtual public void Start(){}
}
