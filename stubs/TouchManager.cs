// Stand-in for the touch input library: a touch from one screen point to another is recognised as
// a flick, its longer axis giving the direction, and raised as FlickStart.
using System;
using UnityEngine;

public enum FlickDirection { Up, Down, Left, Right }

public class FlickEventArgs : EventArgs {
	public FlickDirection Direction { get; set; }
}

public class TouchManager {
	public static TouchManager Instance { get; } = new TouchManager ();
	public event EventHandler<FlickEventArgs> FlickStart;

	// タッチの始点と終点（スクリーン座標）
	public void Touch (Vector2 start, Vector2 end) {
		Vector2 d = end - start;
		FlickDirection direction = Mathf.Abs (d.x) > Mathf.Abs (d.y)
			? (d.x > 0 ? FlickDirection.Right : FlickDirection.Left)
			: (d.y > 0 ? FlickDirection.Up : FlickDirection.Down);
		FlickStart?.Invoke (this, new FlickEventArgs { Direction = direction });
	}
}
