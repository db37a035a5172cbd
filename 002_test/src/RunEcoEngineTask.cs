
/// <summary>
/// Drives one EcoEngine from an XTask: each task step calls eeBehave and each draw calls eeRender.
/// </summary>
internal class RunEcoEngineTask : XTask {
	
	private EcoEngine mEngine;
	
	public RunEcoEngineTask( EcoEngine engine ) {
		mEngine = engine;
	}

	protected override void OnTask() {
		mEngine.eeBehave( );
	}
	
	protected override void OnDraw() {
		mEngine.eeRender( );
	}
}
