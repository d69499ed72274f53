/// <summary>
/// The order has to match EnemyAnimExt.DisplayName, whose names are the Animator trigger names.
/// </summary>
public enum EnemyAnim : int {
	Idol = 0,
	Appear,
	Throw,
	Attack,
	Kumite,
}

public static class EnemyAnimExt {

	public static string DisplayName(this EnemyAnim anim){
		string[] names = new string[]{ "Idol", "Appear", "Throw", "Attack", "Kumite" };
		return names[(int)anim];
	}

}
