using UnityEngine;

/// <summary>
/// Game time: seconds since Start, advanced by Update at the game's speed.
/// </summary>
public class TimeManager
{
	public static TimeManager I = new TimeManager ();

	public float time { get; private set; }

	private float _speed = 1f;

	public void Start ()
	{
		time = 0f;
	}

	public void Update ()
	{
		time += Time.deltaTime * _speed;
	}

	public void SetSpeed (float speed)
	{
		_speed = speed;
	}

	public float GetSpeed ()
	{
		return _speed;
	}
}
