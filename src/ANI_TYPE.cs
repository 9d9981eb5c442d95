/// <summary>
/// A plant's animations; clips are named "&lt;plant&gt;_&lt;ani&gt;", such as "sprout_idle".
/// </summary>
public enum ANI_TYPE : int
{
	IDLE,

	ATTACK,

	DIE,
}
