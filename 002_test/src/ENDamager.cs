/*
 * Keeps one intrusive doubly linked list per ENDAMAGER_TYPE of objects that carry a center,
 * radius, vector and integer value, and that forward prepare, reflect and notify calls to their
 * IENDamager. enderInitializeDamager must run before construction, because the constructor indexes
 * endermBase. New objects are pushed at the head, so enderBase(type) followed by enderNext yields
 * the newest first. enderDisposeDamager unlinks everything.
 */
using Vec2 = Sce.PlayStation.Core.Vector2;

class ENDamager
{
	public enum ENDAMAGER_TYPE
	{
      ENDAMAGER_TYPE_PLAYER = 0,
      ENDAMAGER_TYPE_ENEMY,

      NUMBER_OF_ENDAMAGER_TYPE
	}

	static ENDamager[]	endermBase;

	private IENDamager	iDer;
	private uint		endermType;
	private bool		endermEnable;
	private ECvec		endermCenter;
	private float		endermRadius;
	private ECvec		endermVector;
	private int			endermValue;
	private ENDamager	endermPrev, endermNext;

    public ENDamager(IENDamager ider, uint type)
    {
        iDer = ider;
		endermType = type;
		endermEnable = false;
		endermPrev = null;
		// Pushing at the head keeps insertion O(1) without a tail pointer.
		endermNext = endermBase[endermType];
		endermBase[endermType] = this;
		if (endermNext != null) endermNext.endermPrev = this;

		// These values start at zero with the object disabled, and owners fill them in through the
		// properties.
		endermCenter = VectorMath2.Zero();
		endermRadius = 0;
		endermVector = VectorMath2.Zero();
		endermValue = 0;
	}

    /// <summary>
    /// O(1) unlink; when this node is the head, the type's head moves to its successor, so the
    /// dispose loop ends.
    /// </summary>
    public void Delete()
    {
        if (endermNext != null) endermNext.endermPrev = endermPrev;
        if (endermPrev != null) endermPrev.endermNext = endermNext;
        else                    endermBase[endermType] = endermNext;
    }

    public void enderPrepare() {iDer.enderPrepare();}
    public void enderReflect() {iDer.enderReflect();}
    public void enderNotify() {iDer.enderNotify();}

    public bool enderEnable
    {
        get { return endermEnable; }
        set { endermEnable = value; }
    }
    public ECvec enderCenter
    {
        get { return endermCenter; }
        set { endermCenter = value; }
    }    
	public float enderRadius
    {
        get { return endermRadius; }
        set { endermRadius = value; }
    }
    public ECvec enderVector
    {
        get { return endermVector; }
        set { endermVector = value; }
    }
	public int enderValue
    {
        get { return endermValue; }
        set { endermValue = value; }
    }


    public static void enderInitializeDamager()
	{
		endermBase = new ENDamager[(uint)(ENDAMAGER_TYPE.NUMBER_OF_ENDAMAGER_TYPE)];
		for (int i = 0; i < (uint)(ENDAMAGER_TYPE.NUMBER_OF_ENDAMAGER_TYPE); i++)
			endermBase[i] = null;
	}
	

    public static void enderDisposeDamager()
	{
		for (int i = 0; i < (uint)(ENDAMAGER_TYPE.NUMBER_OF_ENDAMAGER_TYPE); i++) {
			while (endermBase[i] != null)	endermBase[i].Delete();
		}
		endermBase = null;
	}
	



	// method of class ENDamager

    public ENDamager enderNext() { return endermNext; }
    
    public static ENDamager enderBase(uint type) { return endermBase[type]; }

};
