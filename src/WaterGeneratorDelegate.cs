/// <summary>
/// Callbacks an implementer gets for stage advance, water count updates, game over and solar flare
/// end.
/// </summary>
public interface WaterGeneratorDelegate
{
	void OnNextStage(int stage);

	void OnWaterCount(int waterCount);

	void OnGameOver();

	void OnSolarFlareEnd();
}
