// Stands in for Anti-Cheat Toolkit's obscured types (CodeStage): plain values with the conversions the game uses.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Unlike Anti-Cheat Toolkit, this stub takes no int in, so its value stays 0.
	/// </summary>
	public struct ObscuredInt
	{
		int value;
		public static implicit operator int(ObscuredInt obscured) { return obscured.value; }
		public override string ToString() { return value.ToString(); }
	}

	public struct ObscuredLong
	{
		long value;
		public static implicit operator ObscuredLong(long value) { return new ObscuredLong { value = value }; }
		public static implicit operator long(ObscuredLong obscured) { return obscured.value; }
		public override string ToString() { return value.ToString(); }
	}

	public struct ObscuredFloat
	{
		float value;
		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { value = value }; }
		public static implicit operator float(ObscuredFloat obscured) { return obscured.value; }
		public override string ToString() { return value.ToString(); }
	}
}
