/// <summary>
/// What the owned level of each shop attribute gives.
/// </summary>
public class AttributeManager
{
	public static AttributeManager I = new AttributeManager ();

	/// <summary>
	/// ability x level, the figure the shop row shows; PLUS_GOLD adds it to additionalGoldStage.
	/// </summary>
	public int GetAbility (ATTRIBUTE_TYPE type)
	{
		int value = GameInfo.I.attributeInfo [(int)type].ability.GetValue () * UserInfo.I.attribute [(int)type].GetValue ();

		if (type == ATTRIBUTE_TYPE.PLUS_GOLD) {
			value += GameInfo.I.stageInfo.additionalGoldStage.GetValue ();
		}
		return value;
	}
}
