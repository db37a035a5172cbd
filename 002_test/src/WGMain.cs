/// <summary>
/// Hosts the game process and a sprite cell record whose constructor drops its dummy argument.
/// Construction sets up work data, the text printer, input and the engine at the opening id. Each
/// tick processes input, then runs the engine's behave, interact and behaved steps, copies the
/// clear color and calls keep. Drawing renders whichever engine exists.
/// </summary>
internal struct EScellSet
{
	public Identifiers.SpriteId	cell;
	public Identifiers.TextureId	tex;
	public uint		u;
	public uint		v;
	public uint		w;
	public uint		h;
	public uint		flipX;
	public uint		flipY;
	public EScellSet(
		Identifiers.SpriteId _cell,
		Identifiers.TextureId	_tex,
		uint	dummy,
		uint	_u,
		uint	_v,
		uint	_w,
		uint	_h,
		uint	_flipx,
		uint	_flipy
	)
	{
		cell = _cell;
		tex = _tex;
		u = _u;
		v = _v;
		w = _w;
		h = _h;
		flipX = _flipx;
		flipY = _flipy;
	}
}


internal class WGMain : XProcess
{
	private static WGMain mThis = null;
	
	private uint mDemoCt;
	private EECreator mWGC;
	private WGWork mWork;

	public WGMain( bool inLogging, int inXSize, int inYSize, int inRefRate, bool inBGM )
	{
		mThis = this;
		mWGC = new WGCreator();
		mWork = new WGWork();
		this.LoadTexture();
		CreateSprite();
		AsciiPrinter.eaInitialize( 145, 8 );
		EcoInput.eiInitialize();
		EcoEngine.eeInitialize( mWGC, (int)Identifiers.WG_ENGINE.WG_ENGINE_OPENING );
	}
	protected override void OnDelete()
	{
		// Teardown runs in reverse order of the setup in the constructor.
		EcoEngine.eeDispose();
		EcoInput.eiDispose();
		AsciiPrinter.eaDispose();
		mWork.Delete();
		mWork = null;
		mThis = null;
		base.OnDelete();
	}
	~WGMain()
	{
	}
	
	protected override void OnProcess()
	{
		wgLoop();
	}
	protected override void OnDraw()
	{
		// The engine can be deleted at the end of a tick, so it may be absent here.
		if ( EcoEngine.eeEngine() != null ) {
			EcoEngine.eeEngine().eeRender();
		}
	}
	private bool wgLoop()
	{
		bool f_continue = true;

		// The engine is created lazily, so one deleted at the end of the last tick is replaced
		// here.
		if ( !EcoEngine.eeThereIs() ) EcoEngine.eeCreateEngine();

		InputFacade.Process();
		EcoEngine.eeEngine().eeBehave();
		EcoEngine.eeEngine().eeInteract();
		EcoEngine.eeEngine().eeBehaved();

		// The clear color is read after the behaviors so this tick's value is used.
		Globals.clearColor = WorkAccessor.Work().wgwClearColor;

		EcoEngine.eeEngine().eeKeep();

		if ( EcoEngine.eeContinue() == false || f_continue == false ) EcoEngine.eeDeleteEngine();
		return f_continue;
	}
	private void LoadTexture()
	{
	}
	private void CreateSprite()
	{
	}
	private void LoadWave()
	{
	}
}
