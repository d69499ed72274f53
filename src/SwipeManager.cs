/*
 * Forwards each TouchManager flick start to the static DelegateProcedure as the direction's name,
 * ignoring new flicks until 0.05 s after the last one was handled.
 */
using UnityEngine;
using System;
using System.Collections;


public class SwipeManager : MonoBehaviour
{

    //delegate(デリゲート)を作る
    public delegate void ProcedureDelegate(string s);
    public static ProcedureDelegate DelegateProcedure = null;

    private bool isflicking = false;


    //スワイプしたとき
    private void OnEnable()
    {
        // タッチイベント登録
        TouchManager.Instance.FlickStart += OnFlickStart;
    }

    
    private void OnDisable()
    {
        // タッチイベントを解除
        TouchManager.Instance.FlickStart -= OnFlickStart;
        // 止まったコルーチンの代わりにフラグを戻す
        isflicking = false;
    }

    private void OnFlickStart(object sender,FlickEventArgs e)
    {
        // Drops overlapping flicks.
        if (isflicking) return;
        isflicking = true;

        //コルーチンを開始
        StartCoroutine("Flick", e);


    }
    //スワイプしたとき
    IEnumerator Flick(FlickEventArgs e)
    {
        if (DelegateProcedure != null)
        {
            DelegateProcedure(e.Direction.ToString());
        }
        // WaitForSeconds uses scaled time, so while timeScale is 0 the lock stays set and flicks
        // are ignored.
        yield return new WaitForSeconds(0.05f);
        isflicking = false;
    }
}
