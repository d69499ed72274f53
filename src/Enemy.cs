/*
 * Drives one scrolling opponent in a rhythm battle. It moves left at a speed set by stage and
 * level, carries a queue of arrow notes built from pattern strings, and grades swipes by each
 * note's distance from the ring marker. After AddEnemy spawns it, setEnemyType must run to build
 * the note queue, the animator and the position. Update then turns notes that slide past the ring
 * into Misses, and SwipeHandler grades the player's swipes. Judgements go out through the static
 * DelegateProcedure. Boss charts are split at '|' into phases: two are queued at setup and
 * addRemainingBossNotes appends the rest one at a time, while animator events forward actions to
 * the game manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

[RequireComponent(typeof(SpriteRenderer))]
/**
 * 敵　基本クラス
 */
public class Enemy : Token  {

    // 種類
    public enum EnemyType{
        Type1, Type2, Type3, Type4,
        /// <summary>
        /// The four Boss values make isBoss true; Boss3_2 reuses Boss3's sprite, animator, HP and
        /// power but queues its whole chart in one call.
        /// </summary>
        Boss1, Boss2, Boss3, Boss3_2
    }

    /// <summary>
    /// Lowered by onAttackDamage; setEnemyHPMAX sets it together with ENEMY_HP_MAX.
    /// </summary>
    public int enemyHP;
    public int ENEMY_HP_MAX = 10;

	/// <summary>
	/// Size of notesList after the latest AddNotesFromString call; the successRate denominator for
	/// single-phase charts and the base of getEnemyNotesLength.
	/// </summary>
	private int total_notes;
    public GameObject ring;
    /// <summary>
    /// Left false only for Type2 after setEnemyType, until appearNinja runs.
    /// </summary>
    public bool isAppeared; // 忍者が出ているかフラグ
    /// <summary>
    /// Once set, Update only checks whether the enemy has left the screen and skips all note
    /// judging.
    /// </summary>
    public bool isThrown;
    /// <summary>
    /// Static, so one handler is shared by every enemy; it receives each judgement and whether the
    /// result should be animated.
    /// </summary>
    public static ProcedureDelegate DelegateProcedure;
    public Sprite boss1Img;
    public Sprite boss2Img;
    public Sprite boss3Img;

    // 攻撃力
    public int power;
    // ダメージ時のSE
    public AudioClip[] damageSEList;
    // 忍者出現時のSE
    public AudioClip ninjaSE;
    // 種類
    public EnemyType enemyType;

    // 敵人名
    public string enemyName = "謎の仮面";

    /// <summary>
    /// Counts every collision; from the third one on, OnCollisionEnter2D also fires the FadeOut
    /// trigger.
    /// </summary>
    private int collisionEnterCount = 0;

    /// <summary>
    /// While true and the game is not over, Update destroys this enemy.
    /// </summary>
    public bool isBeforeGame;

    /// <summary>
    /// The most recently judged note; a pipeIndex of 0 or more marks it as the last note of a boss
    /// phase.
    /// </summary>
    public Notes currentNotes;

    // ボスの譜面アセット。addremainingで捨てる。
    List<string> bossNotesAssets;

    /// <summary>
    /// Boss x position saved in setEnemyType. When it is non-zero, AddNotesFromString starts new
    /// notes at this value plus the last queued note's x, e.g. 8 + 3 = 11.
    /// </summary>
    private float saveTransform;

    public GameObject gameManager;

	/// <summary>
	/// Good, Great and Perfect hits in the current phase; SwipeHandler resets it after a phase-end
	/// note.
	/// </summary>
	public int okJudgementCount;

    public bool isBoss{
        get{
            return  enemyType == EnemyType.Boss1 || 
                    enemyType == EnemyType.Boss2 || 
                    enemyType == EnemyType.Boss3 || 
                    enemyType == EnemyType.Boss3_2;
        }
    }

    public float successRate{
        get{
            Debug.Log("TOTALBOSSNOTES" + currentNotes);
            if(currentNotes != null){
                // A chart with phases divides by the note count of the phase that currentNotes
                // belongs to, looked up by its pipeIndex, e.g. 6 hits out of 8 notes gives 0.75. A
                // regular enemy has one counter and divides by total_notes.
                return (float)okJudgementCount / (totalBossNotes.Count > 1 ? totalBossNotes[currentNotes.pipeIndex] : total_notes);
            }
            else{
                return 0;
            }
        }
    }
    
    // ノーツキュー
	List<Notes> notesList = new List<Notes>();
    /// <summary>
    /// One note counter per phase. Each AddNotesFromString call and each '|' opens a new entry, and
    /// arrows count into the last entry.
    /// </summary>
    List<int> totalBossNotes = new List<int>();

    // 敵人のスピード
    private float spd = 10.0f;

    /// <summary>
    /// Direction passed to SetVelocity; stop, pause and restart keep it and change only the speed.
    /// </summary>
    public float angle = 180.0f;

    void Start () {

        // From the second loop on, the second speed table is used; both are indexed by stage - 1,
        // so stage counts from 1.
        if(GameManager.loopStageCount > 1){
            spd = Const.Const.CHARA_SPEED_2[GameManager.stage - 1];
        }else{
            spd = Const.Const.CHARA_SPEED_1[GameManager.stage - 1];
        }

        // The base speed is scaled by the selected level; restart reuses this product.
        spd = spd * TransitionButton.selectLevel;

        SetVelocity(angle, spd);

        GetComponent<Animator>().PlayInFixedTime(25);
    }
    
    void Update () {

        //いつ消す
        if(!GameManager.isGameOver && isBeforeGame){
            DestroyObj();
        }

        // A thrown, kinematic enemy is destroyed as soon as it passes any screen edge, and the
        // early return keeps its notes from being auto-missed.
        if(isThrown  && GetComponent<Rigidbody2D>().isKinematic){
            if(
                GameManager.getScreenBottomRight().x < transform.position.x || 
                GameManager.getScreenTopLeft().x > transform.position.x || 
                GameManager.getScreenBottomRight().y > transform.position.y || 
                GameManager.getScreenTopLeft().y < transform.position.y 
            ){
                DestroyObj();
            }
            return;
        }

        // An enemy that walks past the left edge is removed.
        if(GameManager.getScreenTopLeft().x > transform.position.x)
        {
            DestroyObj();
        }

        // ノーツキュー判定
        for(int i = notesList.Count - 1; i >= 0; i--){
            var n = notesList[i];
            if(n != null){
                // A note more than MISS_MAX_RANGE ring half-widths left of the ring has
                // passed the marker and counts as an automatic Miss.
                if(n.transform.position.x - ring.transform.position.x < 
                    -(ring.GetComponent<SpriteRenderer>().bounds.size.x / 2) * GameManager.MISS_MAX_RANGE)
                {
                    currentNotes = n;
                    var isAnimate = false;
                    // Only a phase-end note or the last note in the queue asks the handler to
                    // animate its Miss.
                    if(currentNotes.pipeIndex >= 0 || currentNotes == notesList[notesList.Count - 1]){
                        isAnimate = true;
                    }
                    n.Judge(Notes.Judgement.Miss);
                    notesList.Remove(n);
                    // Called without a null check here, unlike in SwipeHandler, so a handler must
                    // be registered before notes can scroll past.
                    DelegateProcedure(Notes.Judgement.Miss, isAnimate);
                }
            }
        }

        // ゲームオーバー
        if (GameManager.isGameOver) {
            // On game over the enemy stops and empties its queue. isBeforeGame is set so later
            // frames also destroy it.
            GetComponent<Animator>().PlayInFixedTime(0);
            stop();
            isBeforeGame = true;
            notesList.Clear();
            DestroyObj();
        }

        // The collider is resized every frame to the current sprite, so it follows animation
        // frames of different sizes.
        if(GetComponent<SpriteRenderer>().sprite != null){
            Vector2 col = GetComponent<SpriteRenderer>().sprite.bounds.size;
            gameObject.GetComponent<BoxCollider2D>().size = col;
        }
    }

    // アニメーショントリガー
    public void Animation(EnemyAnim anim){
        // The trigger name comes from EnemyAnim.DisplayName, so it must match a trigger in the
        // loaded controller.
        GetComponent<Animator>().SetTrigger(anim.DisplayName());
    }

    public void flyAway()
    {
        isThrown = true;
		Debug.Log("FLY AWAY=============================" + enemyType);
        // Boss1 to Boss3 only disable the animator; every other type, Boss3_2 included, takes the
        // throw branch.
        if(enemyType != EnemyType.Boss1 && enemyType != EnemyType.Boss2 && enemyType != EnemyType.Boss3){
			GetComponent<Animator>().SetBool("endAttack", true);
            // Sound indexes are Type1 to 0, Type2 to 2 and Type3 to 1, so damageSEList needs at
            // least three clips.
            if(enemyType == EnemyType.Type1)
            {
                GetComponent<AudioSource>().PlayOneShot(damageSEList[0]);
            }
            if (enemyType == EnemyType.Type2)
            {
                GetComponent<AudioSource>().PlayOneShot(damageSEList[2]);
            }
            if (enemyType == EnemyType.Type3)
            {
                GetComponent<AudioSource>().PlayOneShot(damageSEList[1]);
            }
			Animation (EnemyAnim.Throw);
			SetVelocityXY(50.0f,20.0f);
        	GetComponent<Rigidbody2D>().angularVelocity = -1000; // 回転
        }
        else
        {
            GetComponent<Animator>().enabled = false;
        }
        
    }

    /// <summary>
    /// Guarded by isThrown, so it runs its launch, collider enabling and sound only once.
    /// </summary>
    public void DropThrow()
    {
        if(!isThrown){
            SetVelocityXY(10.0f,10.0f);
            GetComponent<BoxCollider2D>().enabled = true;
            isThrown = true;
            if(enemyType == EnemyType.Type1)
            {
                GetComponent<AudioSource>().PlayOneShot(damageSEList[0]);
            }
            if(enemyType == EnemyType.Type2)
            {
                GetComponent<AudioSource>().PlayOneShot(damageSEList[2]);
            }
            if(enemyType == EnemyType.Type3)
            {
                GetComponent<AudioSource>().PlayOneShot(damageSEList[1]);
            }
        }
    }

    public void appearNinja()
    {
        // The sound and Appear animation play only on the first call; later calls just keep the
        // flag set.
        if(!isAppeared)
        {
            Debug.Log("Appear");
            GetComponent<AudioSource>().PlayOneShot(ninjaSE);
            Animation (EnemyAnim.Appear);
        }
        isAppeared = true;
    }

    /// <summary>
    /// Halts movement only; unlike pause, the notes keep scrolling.
    /// </summary>
    public void stop(){
        SetVelocity (angle, 0);
    }

    public void pause(){
        SetVelocity (angle, 0);
        foreach (var notes in notesList) {
            notes.pause();
        }
    }

    public void restart(){
        // Uses the spd that Start computed, so restart before Start would move at the default
        // speed.
        SetVelocity (angle, spd);
        foreach (var notes in notesList) {
            notes.restart();
        }
    }

    /// <summary>
    /// Adds the next stored phase with a trailing '|' so its last note marks the phase end. Does
    /// nothing once the list is empty.
    /// </summary>
    public void addRemainingBossNotes(){
        if(bossNotesAssets.Count > 0){
            AddNotesFromString(bossNotesAssets[0] + "|");
            bossNotesAssets.RemoveAt(0);
        }
    }

    /// <summary>
    /// Charts are built before positioning because a regular enemy's x offset depends on
    /// notesList.Count.
    /// </summary>
    public void setEnemyType(EnemyType type){

        float obj_y = 0;
        Animator anim = GetComponent<Animator>();
        if(type == EnemyType.Type1)
        {
            if(GameManager.loopStageCount == 1){
                AddNotesFromCharaLoops(Const.Const.CHARA1_LOOP1);    
            }else{
                AddNotesFromCharaLoops(Const.Const.CHARA1_LOOP2);
            }
            anim.runtimeAnimatorController = Instantiate(Resources.Load<RuntimeAnimatorController>("Animations/Animator Controllers/Zako/BattleZako1"));
			obj_y = 0.65f;
            power = Const.Const.ZAKO_POWER;
        }
        if(type == EnemyType.Type2)
        { 
            if(GameManager.loopStageCount == 1){
                AddNotesFromCharaLoops(Const.Const.CHARA2_LOOP1);    
            }else{
                AddNotesFromCharaLoops(Const.Const.CHARA2_LOOP2);
            }
            anim.runtimeAnimatorController = Instantiate(Resources.Load<RuntimeAnimatorController>("Animations/Animator Controllers/Zako/BattleNinzyaZako1"));
            obj_y = -0.25f;
            power = Const.Const.NINZYA_POWER;
            // Type2 notes start hidden, matching its isAppeared being false.
            showNotes (false);
        }
        if(type == EnemyType.Type3)
        {
            if(GameManager.loopStageCount == 1){
                AddNotesFromCharaLoops(Const.Const.CHARA3_LOOP1);    
            }else{
                AddNotesFromCharaLoops(Const.Const.CHARA3_LOOP2);
            }
            anim.runtimeAnimatorController = Instantiate(Resources.Load<RuntimeAnimatorController>("Animations/Animator Controllers/Zako/BattleSZako1"));
			obj_y = 1.05f;
            power = Const.Const.SZAKO_POWER;
        }
        if (type == EnemyType.Boss1) {

            bossNotesAssets = new List<string>();

            bossNotesAssets.AddRange(Const.Const.STAGE_NO_1_BOSS.Split('|'));

            // Saved before the notes are added. The first call still starts at the enemy's x
            // because the queue is empty; the second call is placed after the first.
            saveTransform = transform.position.x;
            AddNotesFromString(bossNotesAssets[0] + "|");
            AddNotesFromString(bossNotesAssets[1] + "|");
            bossNotesAssets.RemoveRange(0, 2);
            setEnemyHPMAX(Const.Const.STAGE_NO_1_BOSS_HP);

            GetComponent<SpriteRenderer>().sprite = boss1Img;
            anim.runtimeAnimatorController = Instantiate(Resources.Load<RuntimeAnimatorController>("Animations/Animator Controllers/Boss/Kuma"));

            enemyName = "ボス";
            obj_y = 2.0f;
            power = Const.Const.BOSS_NO_1_POWER;

        }
        if (type == EnemyType.Boss2) {

            bossNotesAssets = new List<string>();

            bossNotesAssets.AddRange(Const.Const.STAGE_NO_2_BOSS.Split('|'));

            saveTransform = transform.position.x;
            AddNotesFromString(bossNotesAssets[0] + "|");
            AddNotesFromString(bossNotesAssets[1] + "|");
            bossNotesAssets.RemoveRange(0, 2);

            GetComponent<SpriteRenderer>().sprite = boss2Img;
            anim.runtimeAnimatorController = Instantiate(Resources.Load<RuntimeAnimatorController>("Animations/Animator Controllers/Boss/Kanhu"));
            setEnemyHPMAX(Const.Const.STAGE_NO_2_BOSS_HP);
            enemyName = "ボス";
            obj_y = 0.825f;
            power = Const.Const.BOSS_NO_2_POWER;

        }
        if (type == EnemyType.Boss3) {
            
            bossNotesAssets = new List<string>();

            bossNotesAssets.AddRange(Const.Const.STAGE_NO_3_BOSS.Split('|'));

            saveTransform = transform.position.x;
            AddNotesFromString(bossNotesAssets[0] + "|");
            AddNotesFromString(bossNotesAssets[1] + "|");
            bossNotesAssets.RemoveRange(0, 2);


            GetComponent<SpriteRenderer>().sprite = boss3Img;
            anim.runtimeAnimatorController = Instantiate(Resources.Load<RuntimeAnimatorController>("Animations/Animator Controllers/Boss/Yokoduna"));
            setEnemyHPMAX(Const.Const.STAGE_NO_3_BOSS_HP);
            enemyName = "ボス";

            obj_y = 2.0f;
            power = Const.Const.BOSS_NO_3_POWER;
            
        }
        if(type == EnemyType.Boss3_2) {
            
            // Added in one call, so every phase of this chart goes into the queue at once.
            AddNotesFromString(Const.Const.STAGE_NO_4_BOSS);

            GetComponent<SpriteRenderer>().sprite = boss3Img;
            anim.runtimeAnimatorController = Instantiate(Resources.Load<RuntimeAnimatorController>("Animations/Animator Controllers/Boss/Yokoduna"));
            setEnemyHPMAX(Const.Const.STAGE_NO_3_BOSS_HP);

            enemyName = "ボス";
            obj_y = 2.0f;
            power = Const.Const.BOSS_NO_3_POWER;
        }
        anim.transform.localScale = new Vector3 (3, 3, 2);

        Vector3 enemyPosition = anim.transform.position;

        // ザコはノーツ数に応じて位置をずらす
        if (type == EnemyType.Type1 || type == EnemyType.Type2 || type == EnemyType.Type3) 
        {
            // Regular enemies move right by (notes - 1) ring widths, e.g. 4 notes with a ring
            // width of 0.5 gives +1.5.
            enemyPosition.x += (notesList.Count - 1) * ring.GetComponent<SpriteRenderer>().bounds.size.x;
        }
        enemyPosition.y += obj_y;
        anim.transform.position = enemyPosition; // 定位置をセット

        Animation (EnemyAnim.Idol);// 定位置ポーズ
        isAppeared = true;

        if (type == EnemyType.Type2) 
        {
            // Type2 begins unrevealed; appearNinja sets the flag later.
            isAppeared = false;
        }
        // Assigned only at the end, so isBoss below reads the new type.
        this.enemyType = type;

        //ボスだったら
        if(isBoss){
            GetComponent<Animator>().SetBool("endBossThrow", true);
            GetComponent<Animator>().SetBool("endBossAttack", true);
        }
    }

    /// <summary>
    /// Sets the maximum and fills current HP to it.
    /// </summary>
    private void setEnemyHPMAX(int i){
        ENEMY_HP_MAX = i;
        enemyHP = i;
    }

    //音符を登録するハンドラ。別ファイルで用意している譜面情報を使う
    private void AddNotesFromString(string s) {
        
        // Notes are added unless the game-over and stage-clear flags are both set.
        if(!GameManager.isGameOver || !GameManager.isStageClear){

            float x = transform.position.x;
            if(saveTransform != 0 && notesList.Count > 0){
                x = saveTransform + notesList[notesList.Count - 1].transform.position.x;
            }

            // Opens a counter for this call's notes before any '|' opens further ones.
            totalBossNotes.Add(0);
            while (s.Length != 0) {
                string dir = s.Substring (0, 1);        // 一文字切り出し
                s = s.Remove (0, 1);                    // 先頭の一文字を削除
                // The array position becomes the direction: D is 0, R is 1, U is 2 and L is 3 as
                // Notes.Rotation.
                string[] strDirs = { "D", "R", "U", "L" };
                for( int i = 0; i < strDirs.Length; i++ )
                {
                    if(dir == strDirs[i])
                    {
                        Notes notes = Notes.AddNotes(x, ring.transform.position.y);
                        notes.GetComponent<SpriteRenderer>().sortingOrder = 1;
                        // Each arrow or space moves x forward by one ring width. Characters other
                        // than arrows, space and '|' are skipped without using space.
                        x += ring.GetComponent<SpriteRenderer>().bounds.size.x;
                        notes.setDirection((Notes.Rotation)i);
                        notesList.Add(notes);
                        totalBossNotes[totalBossNotes.Count - 1] += 1;
                    }
                }
                if( dir == " " )
                {
                    x += ring.GetComponent<SpriteRenderer>().bounds.size.x;
                }
                else if ( dir == "|" )
                {
                    // A '|' tags the last queued note with the current counter index and opens a
                    // new counter. For "DR|U|" on an empty list, R gets pipeIndex 0, U gets 1, and
                    // the counters become 2, 1, 0.
                    notesList[notesList.Count - 1].pipeIndex = totalBossNotes.Count - 1;
                    totalBossNotes.Add(0);
                }
            }

            // Counts all queued notes, including notes left over from earlier calls.
            total_notes = notesList.Count;
        }
    }
        
    // キャラの譜面パターンから音符を登録
    void AddNotesFromCharaLoops(string[][] charaLoops){

        //エネミーのスタート時ではいっくつかの譜面レパートリーのうち一つを選び、かつそれのパターンのうちのどれかひとつを
        //選んで決定する。
        string[] loops = charaLoops[Random.Range(0, charaLoops.Length)];

        string tmp_str = string.Empty;

        foreach (var item in loops) {
            tmp_str += item.Substring(Random.Range(0, item.Length), 1);
        }

        AddNotesFromString(tmp_str);
    }
   
    // スワイプ判定
    public void SwipeHandler(string dir){

        // Null when the queue is empty or the nearest note is still beyond the miss range to the
        // right.
        Notes n = getNearestNotes();

        // 打った時に敵notes.Ｌｉｓｔから消えていた場合
        if(n == null){
            // Falls back to the first queued note already left of the ring when none is within
            // range.
            foreach (var notes in notesList) {
                if(notes.transform.position.x < ring.transform.position.x){
                    n = notes;
                    notesList.Remove(n);
                    break;
                }
            }
        }

        if( n == null )
        {
            // ノーツがない場合
            return;
        }

        // A swipe just after a phase-end note resets the per-phase count of good hits. That note
        // has left notesList, so the last judged one is asked, even if it is already destroyed.
        if(currentNotes is not null && currentNotes.pipeIndex >= 0){
            okJudgementCount = 0;
        }
        currentNotes = n;

        // The count is read before n is removed, so an animation is requested when at most one
        // note is queued or n ends a phase.
        bool isAnimate = true;
        if(notesList.Count > 1){
            isAnimate = false;
        }

        if(n.pipeIndex >= 0){
            isAnimate = true;
        }

        // A swipe in the wrong direction is a Miss at any distance.
        if ( dir != n.getStringDirection() )
        {
			notesList.Remove(n);
			n.Judge(Notes.Judgement.Miss);
			n.Animation (NotesAnim.Miss);
            if(DelegateProcedure != null)
            {
                DelegateProcedure(Notes.Judgement.Miss, isAnimate);
            }
		}else {
			notesList.Remove(n);
			// Correct swipes are graded by distance from the ring in half ring widths: beyond
			// GOOD_MAX_RANGE is Bad, beyond GREAT_MAX_RANGE is Good, beyond PERFECT_MAX_RANGE is
			// Great, otherwise Perfect.
			if( Mathf.Abs( n.transform.position.x - ring.transform.position.x ) >
                (ring.GetComponent<SpriteRenderer>().bounds.size.x / 2 * GameManager.GOOD_MAX_RANGE) )
            {
				n.Judge(Notes.Judgement.Bad);
				n.Animation (NotesAnim.Bad);
                if(DelegateProcedure != null)
                {
                    DelegateProcedure(Notes.Judgement.Bad, isAnimate);
                }
			}
            else if( Mathf.Abs( n.transform.position.x - ring.transform.position.x ) >
                (ring.GetComponent<SpriteRenderer>().bounds.size.x / 2 * GameManager.GREAT_MAX_RANGE) )
            {
                // Each Good or better hit adds to the shared damage total that onAttackDamage
                // later subtracts.
                GameManager.GotaAttackDamage += Const.Const.GOTA_POWER;
                n.Judge(Notes.Judgement.Good);
                n.Animation(NotesAnim.Good);
				okJudgementCount += 1;
                if(DelegateProcedure != null)
                {
                    DelegateProcedure(Notes.Judgement.Good, isAnimate);
                }
            }
            else if( Mathf.Abs( n.transform.position.x - ring.transform.position.x ) >
                (ring.GetComponent<SpriteRenderer>().bounds.size.x / 2 * GameManager.PERFECT_MAX_RANGE) )
            {
                GameManager.GotaAttackDamage += Const.Const.GOTA_POWER;
                n.Judge(Notes.Judgement.Great);
                n.Animation(NotesAnim.Great);
				okJudgementCount += 1;
                if(DelegateProcedure != null)
                {
                    DelegateProcedure(Notes.Judgement.Great, isAnimate);
                }
            }
            else
            {
                GameManager.GotaAttackDamage += Const.Const.GOTA_POWER;
                n.Judge(Notes.Judgement.Perfect);
                n.Animation(NotesAnim.Perfect);
				okJudgementCount += 1;
                if(DelegateProcedure != null)
                {
                    DelegateProcedure(Notes.Judgement.Perfect, isAnimate);
                }
            }
        }
    }

    // 音符の長さ取得
    public float getEnemyNotesLength(){
        // Notes times ring width, e.g. 5 notes of width 0.5 span 2.5 units.
        return total_notes * ring.GetComponent<SpriteRenderer>().bounds.size.x;
    }

    // 現在ノーツ数
    public int getNotesListCount(){
        return notesList.Count;
    }

    // Ｇｏｔａ攻撃力を後から引かせる。
    public void onAttackDamage(){
        // Subtracts the whole shared total; nothing here resets GotaAttackDamage.
        enemyHP -= GameManager.GotaAttackDamage;
    }

    // 衝突したらアニメ
    void OnCollisionEnter2D(Collision2D col)
    {
        collisionEnterCount++;
        GetComponent<Animator>().SetBool("endAttack", true);
        if (collisionEnterCount > 2)
        {
            GetComponent<Animator>().SetTrigger("FadeOut");
        }
    }
        
    // 現在の楽譜を見えないようにする切り替え
    public void showNotes(bool flg){
        if(!flg){
            foreach (var notes in notesList) {
                notes.GetComponent<SpriteRenderer>().enabled = false;
            }
        }else{
            foreach (var notes in notesList) {
                notes.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }
    
    /**
     * ここから各アニメーションからのメソッド
     * アニメーターから勝手によばれる
     */

    //ボス　投げる時に呼ばれる : Animation/Boss
    void OnThrow(){
        // Forwards the animation event to the gameManager object's IGameManagerMessageTarget
        // handlers.
        ExecuteEvents.Execute<IGameManagerMessageTarget>
            (gameManager,null, (receiver, eventData) => receiver.OnBossThrow());
    }

    void OnAttackStart(){

        switch (enemyType) {
            case EnemyType.Boss1:
            case EnemyType.Boss2:
            case EnemyType.Boss3:
            case EnemyType.Boss3_2:
            break;
            default:
            break;
        }
    }

    //ザコだけここで移動を通知する
    void OnAttackEnd(){

        // Bosses send nothing here; every other type tells the game manager to move.
        switch (enemyType) {
            case EnemyType.Boss1:
            case EnemyType.Boss2:
            case EnemyType.Boss3:
            case EnemyType.Boss3_2:
            break;
            default:
            ExecuteEvents.Execute<IGameManagerMessageTarget>
                (gameManager,null, (receiver, eventData) => receiver.OnEnemyMove());
            break;
        }
    }

    void OnThrowAndRevival(){
        ExecuteEvents.Execute<IGameManagerMessageTarget>
            (gameManager,null, (receiver, eventData) => receiver.OnBossThrowAndRevival());
    }

    void OnPlayKumite(){
        // Only bosses forward this event.
        if(isBoss){
            ExecuteEvents.Execute<IGameManagerMessageTarget>
                (gameManager,null, (receiver, eventData) => receiver.OnBossPlayKumite());
        }
    }
    void OnThrowStart(){

        switch (enemyType) {
            case EnemyType.Boss1:
            case EnemyType.Boss2:
            case EnemyType.Boss3:
            case EnemyType.Boss3_2:
            break;
            default:
            break;
        }
    }

    void OnThrowEnd(){
        switch (enemyType) {
            case EnemyType.Boss1:
            case EnemyType.Boss2:
            case EnemyType.Boss3:
            case EnemyType.Boss3_2:
            break;
            default:
            break;
        }
    }
    // 現在に一番近い音符はどれ化
    Notes getNearestNotes(){
        if(notesList.Count < 1){
            return null;
        }
		Notes nearNotes = notesList [0];
		foreach (var notes in notesList) {
			// Squared distances rank notes like absolute distances; on a tie the earlier note is
			// kept.
			float nowS = Mathf.Pow (nearNotes.transform.position.x - ring.transform.position.x, 2.0f);
			float toS = Mathf.Pow (notes.transform.position.x - ring.transform.position.x, 2.0f);
			if (toS < nowS) {
				nearNotes = notes;
			}
		}
        // Only the right side is checked. A note far to the right of the ring counts as not in reach.
        if(nearNotes.transform.position.x - ring.transform.position.x >
                (ring.GetComponent<SpriteRenderer>().bounds.size.x / 2 * GameManager.MISS_MAX_RANGE)){
            nearNotes = null;
        }
        return nearNotes;
    }

    // 生成メソッド
	public static Enemy AddEnemy(float x, float y){
		// Spawns from the "Enemy" prefab under the /Enemies object; the caller must still call
		// setEnemyType to give it notes.
		GameObject enemyPref = GetPrefab(null, "Enemy");
		Enemy enemy = CreateInstance2<Enemy> (enemyPref, x, y, 0f, 0f);
		GameObject parent = GameObject.Find("/Enemies");
		enemy.transform.parent = parent.transform;

		return enemy;
	}
    /// <summary>
    /// Signature of DelegateProcedure: the judgement and whether to animate it.
    /// </summary>
    public delegate void ProcedureDelegate(Notes.Judgement judge, bool isAnimate);
}
