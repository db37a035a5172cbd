/// <summary>
/// Reference-counted objects on one static linked list: construction sets the count to 1 and pushes
/// the object at the head, and esRetain and esRelease move the count. Reaching 0 unlinks the object
/// and lowers esmCount, which esDebugCount reports. esDisposeScratch unlinks every remaining object
/// whatever its count.
/// </summary>
class EcoScratch
{
	int	esmRC;
	
	//	Next Previous Base
	static EcoScratch esmBase = null;
	EcoScratch esmNext;
	EcoScratch esmPrev;

	static int esmCount = 0;
	
	public EcoScratch()
	{
		esmRC = 1;
		
		esmNext = esmBase;
		esmPrev = null;
		esmBase = this;

		if (esmNext != null) esmNext.esmPrev = this;
		
		esmCount++;
	}
	
	private void Delete()
	{
		// Erase from esmBase
		if (esmNext != null) esmNext.esmPrev = esmPrev;
		if (esmPrev != null) esmPrev.esmNext = esmNext;
		else                 esmBase = esmNext;
		
		esmCount--;
	}
	
	//	Counter reference
	public static void esRetain(EcoScratch es)
	{
		es.esmRC++;
	}

	
	public static void esRelease(EcoScratch es)
	{
		es.esmRC--;
		if (es.esmRC == 0) es.Delete();
	}
	

	public static int esDebugCount()
	{
		return esmCount;
	}



	public static void esInitializeScratch()
	{
		esmBase = null;
		esmCount = 0;
	}
	
	public static void esDisposeScratch()
	{
		while (esmBase != null) esmBase.Delete();
	}
};
