/*
 * Updates the battle HUD. PlayDatas bundles names, HP values and score. GameGUIManager finds the
 * HUD objects by path in Start, then updateData, marked as called by SendMessage, sets the text
 * labels, both HP gauge widths, the player gauge sprite and the stage image. updateData needs
 * Start to have filled the object fields first.
 */
using UnityEngine;
using UnityEngine.UI;

// GUIの参照
public struct PlayDatas{
    public int playerHPMax;
    public int enemyHPMax;
    public int playerHP;
    public int enemyHP;
    public int score;
    public string playerName;
    public string enemyName;

    /// <summary>
    /// Score comes last in the parameter list, after both names.
    /// </summary>
    public PlayDatas(int pHPM, int eHPM, int pHP, int eHP, string pName, string eName, int sco){
        playerHPMax = pHPM;
        enemyHPMax = eHPM;
        playerHP = pHP;
        enemyHP = eHP;
        playerName = pName;
        enemyName = eName;
        score = sco;
    }
}

public class GameGUIManager : MonoBehaviour {
    private GameObject GotaName;
    private GameObject EnemyName;
    private GameObject GotaHPGauge;
    private GameObject EnemyHPGauge;
    private GameObject ScoreLabel;
    private GameObject stageImg;
    /// <summary>
    /// Indexed by GameManager.stage - 1 in updateData.
    /// </summary>
    public Sprite[] stageImages;
    public Sprite redHPGuage;
    public Sprite yellowHPGuage;

    // ゲージ最大幅
    private float GAUGE_MAX_WIDTH = 230.0f;

    void Start () {
        GotaName = GameObject.Find("Canvas/Panel/gotaName");
        EnemyName = GameObject.Find("Canvas/Panel/enemyName");
        GotaHPGauge = GameObject.Find("Canvas/Panel/gotaHPBack/gotaHP");
        EnemyHPGauge = GameObject.Find("Canvas/Panel/enemyHPBack/enemyHP");
        ScoreLabel = GameObject.Find("Canvas/Panel/Score");
        stageImg = GameObject.Find("Canvas/Panel/StageImg");
    }

    [CalledFromSendMessageAttribute]
    void updateData(PlayDatas data) {
        // name
        Text gotaName = GotaName.GetComponent<Text>();
        gotaName.text = data.playerName;
        Text enemyName = EnemyName.GetComponent<Text>();
        enemyName.text = data.enemyName;

        Text scoreNum = ScoreLabel.GetComponent<Text> ();
        scoreNum.text = data.score.ToString ();

        // スケールを変更
        RectTransform GotaHP = GotaHPGauge.GetComponent<RectTransform> ();
        // Width is proportional to remaining HP, e.g. 50 of 200 HP gives 230 × 0.25 = 57.5.
        GotaHP.sizeDelta = new Vector2(GAUGE_MAX_WIDTH * ((float)data.playerHP / data.playerHPMax), GotaHP.sizeDelta.y);

        RectTransform EnemyHP = EnemyHPGauge.GetComponent<RectTransform> ();
        EnemyHP.sizeDelta = new Vector2(GAUGE_MAX_WIDTH * ((float)data.enemyHP / data.enemyHPMax), EnemyHP.sizeDelta.y);
            
        // Integer division sets the threshold, e.g. a maximum of 10 gives 2, so the gauge turns
        // red at 2 HP or less and yellow above.
        if(data.playerHP <= data.playerHPMax / 4){
            Image GotaHP2 = GotaHPGauge.GetComponent<Image>();
            GotaHP2.sprite = redHPGuage;
        }else{
            Image GotaHP2 = GotaHPGauge.GetComponent<Image>();
            GotaHP2.sprite = yellowHPGuage;
        }

        // Stage counts from 1, so stage 1 shows the first sprite.
        stageImg.GetComponent<Image>().sprite = stageImages[GameManager.stage - 1];
    }
}
