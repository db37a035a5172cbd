/// <summary>
/// Keeps a static doubly linked list of hang points, each wrapping an IWGHanged for position and
/// radius and numbered from a static counter. Construction pushes onto the head and Delete unlinks.
/// wghEvaluate returns the first overlapping entry's number, or 0 on no hit; wghSeek maps a number
/// back.
/// </summary>
internal class WGHanged
{
	private static uint mNameBase = 0;
	private static WGHanged mBase = null;
	private IWGHanged iHanged;
	private uint mName;
	private WGHanged mPrev;
	private WGHanged mNext;
	
	public WGHanged( IWGHanged hanged )
	{
		iHanged = hanged;
		// Pre-incrementing makes the first name 1, leaving 0 free to mean no hit.
		++mNameBase;
		mName = mNameBase;

		mNext = mBase;
		mPrev = null;
		mBase = this;
		if ( mNext != null ) mNext.mPrev = this;
	}
	public void Delete()
	{
		if ( mNext != null ) mNext.mPrev = mPrev;
		if ( mPrev == null ) {
			mBase = mNext;
		} else {
			mPrev.mNext = mNext;
		}
	}
	~WGHanged()
	{
	}
	public uint wghGetName() { return mName; }
	
	public ECvec wghP() { return iHanged.HangPosition(); }
	public float wghRadius() { return iHanged.wghRadius(); }
	
	public static uint wghEvaluate( ECvec inP, float inRad )
	{
		for ( WGHanged hanged=mBase; hanged!=null; hanged=hanged.mNext ) {
			ECvec d = hanged.wghP()-inP;
			float n = VectorMath2.NormSqr( ref d );
			// Squared distances are compared, so radii 3 and 5 hit when the squared distance is
			// below 64.
			if ( n < VectorMath2.Square( hanged.wghRadius()+inRad ) ) return hanged.mName;
		}
		return 0;
	}
	public static WGHanged wghSeek( uint inName )
	{
		for ( WGHanged hanged=mBase; hanged!=null; hanged=hanged.mNext ) {
			if ( hanged.mName == inName ) return hanged;
		}
		return null;
	}
}
