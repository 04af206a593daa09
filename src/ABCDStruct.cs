/// <summary>
/// Groups four public unsigned 32-bit fields, A to D, in one value type.
/// </summary>
internal struct ABCDStruct
{
	public uint A;
	public uint B;
	public uint C;
	public uint D;
}
