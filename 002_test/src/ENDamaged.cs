/// <summary>
/// Keeps one intrusive doubly linked list per ENDAMAGED_TYPE, headed by a static array, of objects
/// that forward prepare, reflect and accept calls to the IENDamaged they wrap.
/// endedInitializeDamaged must run before any construction, because the constructor indexes
/// endedmBase. Each new object becomes the head, so walking from endedBase(type) through endedNext
/// visits the newest first.
/// </summary>
class ENDamaged
{
	public enum ENDAMAGED_TYPE
	{
      ENDAMAGED_TYPE_PLAYER = 0,
      ENDAMAGED_TYPE_ENEMY,
      ENDAMAGED_TYPE_THIRD,

      NUMBER_OF_ENDAMAGED_TYPE
    }

	static ENDamaged[]	endedmBase;

	private IENDamaged	iDed;
	private uint		endedmType;
    protected bool      endedmEnable;
	private ENDamaged	endedmPrev, endedmNext;

    public ENDamaged(IENDamaged ided, uint type)
    {
        iDed = ided;
        endedmType = type;
        endedmEnable = false;
        endedmPrev = null;
        endedmNext = endedmBase[endedmType];
        endedmBase[endedmType] = this;
        if (endedmNext != null) endedmNext.endedmPrev = this;
    }

    /// <summary>
    /// Unlinking the head moves endedmBase to the next node, which lets endedDisposeDamaged keep
    /// deleting the head until it is null.
    /// </summary>
    public void Delete()
    {
        if (endedmNext != null) endedmNext.endedmPrev = endedmPrev;
        if (endedmPrev != null) endedmPrev.endedmNext = endedmNext;
        else                    endedmBase[endedmType] = endedmNext;
    }

    public void endedPrepare() { iDed.endedPrepare(); }
    public void endedReflect() { iDed.endedReflect(); }
    public bool endedAccept(ENDamager dER) { return iDed.endedAccept(dER); }

    public bool endedEnable {
        get { return endedmEnable; }
        set { endedmEnable = value; }
    }


    public static void endedInitializeDamaged()
	{
		endedmBase = new ENDamaged[(uint)(ENDAMAGED_TYPE.NUMBER_OF_ENDAMAGED_TYPE)];
		for (int i = 0; i < (uint)(ENDAMAGED_TYPE.NUMBER_OF_ENDAMAGED_TYPE); i++)
			endedmBase[i] = null;
	}
	

    public static void endedDisposeDamaged()
	{
		for (int i = 0; i < (uint)(ENDAMAGED_TYPE.NUMBER_OF_ENDAMAGED_TYPE); i++) {
			while (endedmBase[i] != null)	endedmBase[i].Delete();
		}
		endedmBase = null;
	}
	

	// method of class ENDamaged

    public ENDamaged endedNext() { return endedmNext; }
    public static ENDamaged endedBase(uint type) { return endedmBase[type]; }

};
