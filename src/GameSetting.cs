using System.Globalization;

/// <summary>
/// The running game's pause and game-over flags, and number formatting.
/// </summary>
public class GameSetting
{
	public static GameSetting I = new GameSetting ();

	public bool isPause = false;
	public bool isGameOver = false;

	/// <summary>
	/// 12345 gives "12,345".
	/// </summary>
	public string GetCommaNum (int value)
	{
		return value.ToString ("#,0", CultureInfo.InvariantCulture);
	}
}
