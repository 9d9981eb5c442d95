/// <summary>
/// An int kept encoded in memory, so a memory editor does not find the plain value.
/// </summary>
public class EncodeInt
{
	private static readonly int _key = new System.Random ().Next ();
	private int _value;

	public EncodeInt () : this (0)
	{
	}

	public EncodeInt (int value)
	{
		_value = value ^ _key;
	}

	public int GetValue ()
	{
		return _value ^ _key;
	}

	public static EncodeInt operator + (EncodeInt a, int b)
	{
		return new EncodeInt (a.GetValue () + b);
	}

	public static EncodeInt operator - (EncodeInt a, int b)
	{
		return new EncodeInt (a.GetValue () - b);
	}
}
