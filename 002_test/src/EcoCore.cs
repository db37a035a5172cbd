/// <summary>
/// Set ORs the bits of B into A; Reset clears them.
/// </summary>
internal class EcoCore
{
	public static void Set(ref uint A,uint B) {
		A |= B;
	}

	public static void Reset(ref uint A, uint B) {
		A &= ~B;
	}
}
