/// <summary>
/// Callbacks an implementer receives for attacks, damage and upgrade changes, crops and scissors
/// end; only CheckWater returns a bool answer.
/// </summary>
public interface PlantManagerDelegate
{
	void OnAttack(float damage);

	bool CheckWater();

	void OnDamageChange(float totalDamage);

	void OnUpgradeChange(int upgrade, int weight, int addGold);

	void OnCropPlant();

	void OnScissorsEnd();
}
