/// <summary>
/// 管理着游戏角色的动作
/// </summary>
public class URoleActionEnum
{
	/// <summary>
	/// UPlayerController assigns IDLE, WALK, RUN, RETREAT and JUMP to roleActionEnum; the other
	/// three constants are never set there.
	/// </summary>
	public const string IDLE = "idle";

	public const string WALK = "walk";

	public const string RUN = "run";

	public const string RETREAT = "retreat";

	public const string JUMP = "jump";

	public const string ATTACK = "attack";

	public const string MAGIC = "magic";

	public const string DIE = "die";
}
