/// <summary>
/// Base for objects updated in 32 behavior slots, each a doubly linked list with head ebmBase and
/// tail ebmLast; the constructor appends at the tail, so every walk runs in creation order. The
/// static ebXxxEcoBehave methods walk one slot and call the matching virtual hook, and an ebBehave
/// that returns false deletes its object. Before each hook the walk stores the next node in
/// ebmSave, and Delete advances ebmSave when it removes that node, so a hook can delete itself or
/// other objects in the slot without breaking the walk. ebInitializeEcoBehave must run before any
/// construction.
/// </summary>
abstract class EcoBehave
{
	public enum EBbehavior
	{
		EB_BEHAVIOR_00 = 0,
		EB_BEHAVIOR_01,
		EB_BEHAVIOR_02,
		EB_BEHAVIOR_03,
		EB_BEHAVIOR_04,
		EB_BEHAVIOR_05,
		EB_BEHAVIOR_06,
		EB_BEHAVIOR_07,
		EB_BEHAVIOR_08,
		EB_BEHAVIOR_09,
		EB_BEHAVIOR_0A,
		EB_BEHAVIOR_0B,
		EB_BEHAVIOR_0C,
		EB_BEHAVIOR_0D,
		EB_BEHAVIOR_0E,
		EB_BEHAVIOR_0F,
		EB_BEHAVIOR_10,
		EB_BEHAVIOR_11,
		EB_BEHAVIOR_12,
		EB_BEHAVIOR_13,
		EB_BEHAVIOR_14,
		EB_BEHAVIOR_15,
		EB_BEHAVIOR_16,
		EB_BEHAVIOR_17,
		EB_BEHAVIOR_18,
		EB_BEHAVIOR_19,
		EB_BEHAVIOR_1A,
		EB_BEHAVIOR_1B,
		EB_BEHAVIOR_1C,
		EB_BEHAVIOR_1D,
		EB_BEHAVIOR_1E,
		EB_BEHAVIOR_1F,

		EB_NUMBER_OF_BEHAVIOR
	}






	static EcoBehave[]	ebmBase;
	static EcoBehave[]	ebmLast;
	static EcoBehave	ebmSave;

	private int			ebmBehavior;
	private EcoBehave	ebmNext;
	private EcoBehave	ebmPrev;

	public EcoBehave(int inBehavior)
	{
		ebmBehavior	= inBehavior;
		ebmNext		= null;
		// Appending: the old tail becomes this node's previous node and, if present, links forward
		// to it; an empty slot also takes this node as its head.
		ebmPrev		= ebmLast[ebmBehavior];
		
		if (ebmBase[ebmBehavior] == null)	ebmBase[ebmBehavior]  = this;
		if (ebmLast[ebmBehavior] != null)	ebmLast[ebmBehavior].ebmNext = this;
		ebmLast[ebmBehavior] = this;
	}

    public virtual void Delete()
    {
        // Keeps a walk in progress pointing at a live node when the saved successor is the node
        // being removed.
        if (ebmSave == this) ebmSave = ebmNext;

        if (ebmLast[ebmBehavior] == this) ebmLast[ebmBehavior] = ebmPrev;
        if (ebmBase[ebmBehavior] == this) ebmBase[ebmBehavior] = ebmNext;

        if (ebmNext != null) ebmNext.ebmPrev = ebmPrev;
        if (ebmPrev != null) ebmPrev.ebmNext = ebmNext;
    }

    public abstract bool    ebBehave();
    public abstract void    ebRender();

    public virtual void    ebBehaved() { }
    public virtual void    ebSuspend() { }
    public virtual void    ebRenderSub(int inN) { }

    public static void ebInitializeEcoBehave()
	{
		ebmBase = new EcoBehave[(uint)(EBbehavior.EB_NUMBER_OF_BEHAVIOR)];
		ebmLast = new EcoBehave[(uint)(EBbehavior.EB_NUMBER_OF_BEHAVIOR)];
		for (uint i = 0; i< (uint)(EBbehavior.EB_NUMBER_OF_BEHAVIOR); i++) {
			ebmBase[i] = null;
			ebmLast[i] = null;
		}
		ebmSave = null;
	}

	/// <summary>
	/// Clears ebmSave first, then deletes from each head until the slot is empty; each Delete moves
	/// the head forward.
	/// </summary>
	public static void ebDisposeEcoBehave()
	{
		ebmSave = null;
		for (uint i = 0; i< (uint)(EBbehavior.EB_NUMBER_OF_BEHAVIOR); i++) {
			while (ebmBase[i] != null)	ebmBase[i].Delete();
		}
		ebmBase	= null;
		ebmLast	= null;
	}

	public static void ebSuspendEcoBehave(int inBehavior)
	{
		for (EcoBehave eb = ebmBase[inBehavior]; eb != null; eb = ebmSave)	{
			ebmSave = eb.ebNext();
			eb.ebSuspend();
		}
	}

	public static void ebBehaveEcoBehave(int inBehavior)
	{
		for (EcoBehave eb = ebmBase[inBehavior]; eb != null; eb = ebmSave) {
			ebmSave = eb.ebNext();
			if (eb.ebBehave() == false)	eb.Delete();
		}
	}

	public static void ebBehavedEcoBehave(int inBehavior)
	{
		for (EcoBehave eb = ebmBase[inBehavior]; eb != null; eb = ebmSave) {
			ebmSave = eb.ebNext();
			eb.ebBehaved();
		}
	}

	public static void ebRenderEcoBehave(int inBehavior)
	{
		for (EcoBehave eb = ebmBase[inBehavior]; eb != null; eb = ebmSave) {
			ebmSave = eb.ebNext();
			eb.ebRender();
		}
	}

	public static void ebRenderSubEcoBehave(int inBehavior, int inN)
	{
		for (EcoBehave eb = ebmBase[inBehavior]; eb != null; eb = ebmSave) {
			ebmSave = eb.ebNext();
			eb.ebRenderSub(inN);
		}
	}

    //	method of class EcoBehave

    public static EcoBehave ebBase(int inBehavior) { return ebmBase[inBehavior]; }
    public static EcoBehave ebLast(int inBehavior) { return ebmLast[inBehavior]; }

    public EcoBehave ebNext() { return ebmNext; }
    public EcoBehave ebPrev() { return ebmPrev; }
}
