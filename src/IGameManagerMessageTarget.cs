/*
 * Names the five event callbacks that GameManager implements, as an event-system handler
 * interface.
 */
using UnityEngine.EventSystems;

// アニメーションから GameManager への通知
public interface IGameManagerMessageTarget : IEventSystemHandler {
	void OnThrowEnd ();
	void OnBossThrow ();
	void OnEnemyMove ();
	void OnBossThrowAndRevival ();
	void OnBossPlayKumite ();
}
