/*
=====================================
	EcoEngine.cs for PSVita
=====================================
*/
using Sce.PlayStation.Core.Graphics;

/// <summary>
/// Keeps a single current engine in static fields, so every subclass shares one status mask and one
/// pair of engine IDs. eeKick only records the requested ID. eeKeep then clears the active bit,
/// which turns eeContinue false.
/// </summary>
abstract class EcoEngine
{
	public enum EE_STATUS
	{
		EE_STATUS_ENGINE = 0,
		EE_STATUS_ACTIVE,
		EE_STATUS_SUSPEND,
		EE_STATUS_PAUSE,
		EE_NUMBER_OF_STATUS
	};
	/// <summary>
	/// Each status has one bit: ENGINE is 1, ACTIVE is 2, SUSPEND is 4 and PAUSE is 8.
	/// EE_END_OF_STATUS_BIT is 8 + 1 = 9, so it is not a further single bit.
	/// </summary>
	public enum EE_STATUS_BIT
	{
		EE_STATUS_BIT_ENGINE  = 1 << (int)EE_STATUS.EE_STATUS_ENGINE,
		EE_STATUS_BIT_ACTIVE  = 1 << (int)EE_STATUS.EE_STATUS_ACTIVE,
		EE_STATUS_BIT_SUSPEND = 1 << (int)EE_STATUS.EE_STATUS_SUSPEND,
		EE_STATUS_BIT_PAUSE   = 1 << (int)EE_STATUS.EE_STATUS_PAUSE,
		EE_END_OF_STATUS_BIT  = EE_STATUS_BIT_PAUSE + 1,
	};
	/// <summary>
	/// Stored as the previous ID until the first eeCreateEngine, so no real engine ID can match it.
	/// </summary>
	const int EE_ENGINE_VOID = -1;

	/// <summary>
	/// Bitmask of EE_STATUS_BIT values. eeDeleteEngine resets it to zero, which clears every bit.
	/// </summary>
	protected static uint		  eemStatus;
	/// <summary>
	/// eemPresEngine is the requested engine ID. eemPrevEngine is the ID the current instance was
	/// created from, and eeKeep compares the two.
	/// </summary>
	protected static int		  eemPresEngine;
	protected static int		  eemPrevEngine;
	protected static EcoEngine	  eemThis;
	private	  static EECreator	  eemCreator;

	public abstract void eeBehave();
	public abstract void eeBehaved();
	public abstract void eeInteract();
	public abstract void eeRender();

	/// <summary>
	/// Must run before eeCreateEngine, because eemCreator is only set here. It does not create an
	/// engine itself.
	/// </summary>
	public static void eeInitialize( EECreator inCreator, int inDefaultEngineID )
	{
		eemStatus = 0;
		eemPresEngine = inDefaultEngineID;
		eemPrevEngine = EE_ENGINE_VOID;
		eemThis = null;
		eemCreator = inCreator;
	}
	public static void eeDispose()
	{
		if( EcoEngine.eemThis != null ) eeDeleteEngine();
	}
	/// <summary>
	/// Does not delete an existing instance, so eeDeleteEngine has to run first when switching.
	/// </summary>
	public static void eeCreateEngine()
	{
		eemThis = eemCreator.ecCreateEngine( eemPresEngine );
		eemPrevEngine = eemPresEngine;
		EcoCore.Set( ref eemStatus, (uint)EE_STATUS_BIT.EE_STATUS_BIT_ENGINE | (uint)EE_STATUS_BIT.EE_STATUS_BIT_ACTIVE );
	}
	/// <summary>
	/// Requires a current instance, which eeDispose checks before calling here. Zeroing the status
	/// makes both eeThereIs and eeContinue return false.
	/// </summary>
	public static void eeDeleteEngine()
	{
		eemThis.Delete();
		eemStatus = 0;
		eemThis = null;
	}
	public static EcoEngine eeEngine(){ return eemThis; }
	public static void eeKick( int inEngineID ){ eemPresEngine = inEngineID; }
	public static bool eeThereIs(){ return ( ( eemStatus & (uint)EE_STATUS_BIT.EE_STATUS_BIT_ENGINE ) != 0 ); }
	public static bool eeContinue(){ return ( ( eemStatus & (uint)EE_STATUS_BIT.EE_STATUS_BIT_ACTIVE ) != 0 ); }
	public static int eeEngineID(){ return eemPresEngine; }

	/// <summary>
	/// For example, an engine created with ID 0 followed by eeKick(1) gives 1 != 0, so ACTIVE is
	/// cleared. ENGINE stays set, so eeThereIs is still true until the engine is deleted.
	/// </summary>
	public void eeKeep(){ if( eemPresEngine != eemPrevEngine ) EcoCore.Reset( ref eemStatus, (uint)EE_STATUS_BIT.EE_STATUS_BIT_ACTIVE ); }
	public void eeProcessBehave()
	{
		// Runs every behavior group once per call, from index 0 up to the group count.
		for( int i = 0; i < (int)EcoBehave.EBbehavior.EB_NUMBER_OF_BEHAVIOR; i++ ) EcoBehave.ebBehaveEcoBehave( i );
	}
	public void eeProcessBehaved()
	{
		for( int i = 0; i < (int)EcoBehave.EBbehavior.EB_NUMBER_OF_BEHAVIOR; i++ ) EcoBehave.ebBehavedEcoBehave( i );
	}
	/// <summary>
	/// Works in three passes over all enabled damagers and damaged objects: prepare, then hit
	/// tests, then reflect. Every prepare finishes before any accept, and every notification is
	/// made before any reflect.
	/// </summary>
	public void eeProcessInteract()
	{
		ENDamager ptr;
		ENDamaged ted;
		uint i;
		for( i = 0; i < (uint)ENDamager.ENDAMAGER_TYPE.NUMBER_OF_ENDAMAGER_TYPE; i++ )
		{
			ptr = ENDamager.enderBase( i );
			for( ;ptr!=null;ptr=ptr.enderNext() )
			{
				if( ptr.enderEnable ) ptr.enderPrepare();
			}
		}
		for( i = 0; i < (uint)ENDamaged.ENDAMAGED_TYPE.NUMBER_OF_ENDAMAGED_TYPE; i++ )
		{
			ted = ENDamaged.endedBase( i );
			for( ;ted!=null;ted=ted.endedNext() )
			{
				if( ted.endedEnable ) ted.endedPrepare();
			}
		}

		// Hit testing
		for( ptr = ENDamager.enderBase( (uint)ENDamager.ENDAMAGER_TYPE.ENDAMAGER_TYPE_PLAYER ); ptr != null; ptr = ptr.enderNext() )
		{
			if( !ptr.enderEnable ) continue;
			for( ted = ENDamaged.endedBase( (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_ENEMY ); ted != null; ted = ted.endedNext() )
			{
				if( !ted.endedEnable ) continue;
				// A damager is notified once for each damaged object that accepts it, so it can be
				// notified several times in one call.
				if( ted.endedAccept( ptr ) ) ptr.enderNotify();
			}
		}
		for( ptr = ENDamager.enderBase( (uint)ENDamager.ENDAMAGER_TYPE.ENDAMAGER_TYPE_ENEMY ); ptr != null; ptr = ptr.enderNext() )
		{
			if( !ptr.enderEnable ) continue;
			for( ted = ENDamaged.endedBase( (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_PLAYER ); ted != null; ted = ted.endedNext() )
			{
				if( !ted.endedEnable ) continue;
				if( ted.endedAccept( ptr ) ) ptr.enderNotify();
			}
		}
		// Player and enemy damagers are both tested against THIRD targets. No side is tested
		// against its own damaged list.
		for( ptr = ENDamager.enderBase( (uint)ENDamager.ENDAMAGER_TYPE.ENDAMAGER_TYPE_PLAYER ); ptr != null; ptr = ptr.enderNext() )
		{
			if( !ptr.enderEnable ) continue;
			for( ted = ENDamaged.endedBase( (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_THIRD ); ted != null; ted = ted.endedNext() )
			{
				if( !ted.endedEnable ) continue;
				if( ted.endedAccept( ptr ) ) ptr.enderNotify();
			}
		}
		for( ptr = ENDamager.enderBase( (uint)ENDamager.ENDAMAGER_TYPE.ENDAMAGER_TYPE_ENEMY ); ptr != null; ptr = ptr.enderNext() )
		{
			if( !ptr.enderEnable ) continue;
			for( ted = ENDamaged.endedBase( (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_THIRD ); ted != null; ted = ted.endedNext() )
			{
				if( !ted.endedEnable ) continue;
				if( ted.endedAccept( ptr ) ) ptr.enderNotify();
			}
		}

		// Notified handling
		for( i = 0; i < (uint)ENDamager.ENDAMAGER_TYPE.NUMBER_OF_ENDAMAGER_TYPE; i++ )
		{
			ptr = ENDamager.enderBase( i );
			for( ;ptr!=null;ptr=ptr.enderNext() )
			{
				if( ptr.enderEnable ) ptr.enderReflect();
			}
		}
		for( i = 0; i < (uint)ENDamaged.ENDAMAGED_TYPE.NUMBER_OF_ENDAMAGED_TYPE; i++ )
		{
			ted = ENDamaged.endedBase( i );
			for( ;ted!=null;ted=ted.endedNext() )
			{
				if( ted.endedEnable ) ted.endedReflect();
			}
		}
	}
	/// <summary>
	/// Each new engine resets the scratch, behavior, damager and damaged systems, so objects from
	/// the previous engine are not carried over.
	/// </summary>
	public EcoEngine()
	{
		EcoScratch.esInitializeScratch();
		EcoBehave.ebInitializeEcoBehave();
		ENDamager.enderInitializeDamager();
		ENDamaged.endedInitializeDamaged();
	}
	~EcoEngine(){}
	/// <summary>
	/// Disposes the behavior and scratch systems in the reverse of their initialisation order. The
	/// damager lists are left for the next constructor to reinitialise.
	/// </summary>
	public virtual void Delete()
	{
		EcoBehave.ebDisposeEcoBehave();
		EcoScratch.esDisposeScratch();
	}
}
