/*
 * Holds program-wide static state shared by the rest of the code: the content loader, sprite
 * batch, random source, game object, graphics context, screen flags and a global fade colour. Init
 * must run before any other member is used. It creates the random source and a 1x1 texture, and it
 * forces scissor and depth testing off. The depth and scissor helpers keep cached flags in step
 * with the GraphicsContext, so repeated enable or disable calls make no redundant state changes.
 * CreateFadeColor returns a task that, while it is stepped, moves fadeColor toward a target
 * colour.
 */
using Sce.PlayStation.Core.Graphics;


public class Globals {
	public static Microsoft.Xna.Framework.ContentManager content = null;
	public static Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch = null;
	public static System.Random random = null;
	public static Microsoft.Xna.Framework.Game game = null;
	public static Microsoft.Xna.Framework.Graphics.Color clearColor = Microsoft.Xna.Framework.Graphics.Color.Black;
	public static bool pushSelectToExit = false;
	public static bool exitGame = false;
	public static bool enablePause = false;
	public static bool disableDraw = false;

	//エフェクト関連
	public static Microsoft.Xna.Framework.Graphics.Color fadeColor = new Microsoft.Xna.Framework.Graphics.Color( 0, 0, 0, 0 );

	/// <summary>
	/// Mirrors the GraphicsContext scissor state, and stays correct only while every change goes
	/// through these helpers.
	/// </summary>
	private static bool isEnableScissor = false;
	private static bool isEnableDepth = false;



	public static bool isVita;
	public static Sce.PlayStation.Core.Graphics.GraphicsContext graphics;
	public static Sce.PlayStation.Core.Vector2 screenSize;
	public static XTexture dotTexture;
	public static double drawTotalMilliseconds;

	public static void Init(	Microsoft.Xna.Framework.Game _game,
								Sce.PlayStation.Core.Graphics.GraphicsContext _graphics,
								Microsoft.Xna.Framework.ContentManager c ) {
		game = _game;
		graphics = _graphics;
		content = c;

		random = new System.Random();
		// With every bit set, the single RGBA pixel is opaque white.
		dotTexture = new XTexture( new Texture2D( 1, 1, false, PixelFormat.Rgba ) );
		uint[] datArr = new uint[ 1 ];
		datArr[ 0 ] = uint.MaxValue;
		dotTexture.Texture().SetPixels( 0, datArr, PixelFormat.Rgba );

		graphics.Disable( EnableMode.ScissorTest );
		isEnableScissor = false;

		graphics.Disable( EnableMode.DepthTest );
		isEnableDepth = false;

		// Only an exact 960x544 screen counts as Vita; any other size leaves isVita false.
		isVita = ( graphics.Screen.Width == 960 && graphics.Screen.Height == 544 );
	}

	public static bool IsEnableDepthTest() {
		return isEnableDepth;
	}
	public static void EnableDepthTest() {
		if( !isEnableDepth ) {
			isEnableDepth = true;
			graphics.Enable( EnableMode.DepthTest );
		}
	}
	public static void DisableDepthTest() {
		if( isEnableDepth ) {
			isEnableDepth = false;
			graphics.Disable( EnableMode.DepthTest );
		}
	}
	public static bool IsEnableScissorTest() {
		return isEnableScissor;
	}

	public static void EnableScissorTest() {
		if( !isEnableScissor ) {
			isEnableScissor = true;
			graphics.Enable( EnableMode.ScissorTest );
		}
	}

	public static void DisableScissorTest() {
		if( isEnableScissor ) {
			isEnableScissor = false;
			graphics.Disable( EnableMode.ScissorTest );
		}
	}

	public static XTask CreateFadeColor( Microsoft.Xna.Framework.Graphics.Color to, uint time ) {
		return new FadeColorTask( to, time );
	}


	class FadeColorTask:XTask {
		XTask mTask;
		XVal<Microsoft.Xna.Framework.Graphics.Color> mColor = new XVal<Microsoft.Xna.Framework.Graphics.Color>();

		public FadeColorTask( Microsoft.Xna.Framework.Graphics.Color to, uint time ) {
			// The fade starts from the value fadeColor holds at construction, not from its value
			// when the task first runs.
			mTask = new ValAnimeTaskColor( mColor, fadeColor, to, time );
		}

		protected override void OnTask() {
			mTask.Task();
			fadeColor = mColor.Val;
			if( mTask.Status != STATUS.RUN ) {
				base.Exit();
			}
		}
	}
}
