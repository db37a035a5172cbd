
/// <summary>
/// Factory that maps a WG_ENGINE identifier to a new opening, title or game engine; ecCreateEngine
/// returns null for any other identifier.
/// </summary>
internal abstract class EECreator {
	public abstract EcoEngine ecCreateEngine(int inEngineID);
}

internal class WGCreator : EECreator {

	//! エンジン生成ファクトリメソッド
	public override EcoEngine ecCreateEngine(int inEngineID) {
		EcoEngine engine = null;
		
		switch( (Identifiers.WG_ENGINE)inEngineID ) {
		case Identifiers.WG_ENGINE.WG_ENGINE_OPENING:
			engine = new EngineOpening( );
			break;
		
		case Identifiers.WG_ENGINE.WG_ENGINE_TITLE:
			engine = new OptionTask.EngineTitle( );
			break;
		
		case Identifiers.WG_ENGINE.WG_ENGINE_GAME:
			engine = new EngineGame( );
			break;
		}
		
		return engine;
	}
}
