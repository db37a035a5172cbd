/*
 * Runs the app: it creates the graphics context and shared globals, builds the root task tree,
 * then loops forever over system events, input, vsync, task updates and rendering. On Vita each
 * rendered frame runs one update. On other platforms, fixed 60 Hz update steps catch up with
 * elapsed real time before each render. BeginRun joins the wallpaper, a serial startup chain
 * (InitTask then PauseTask), the shared AppStatus queues, the BGM player and a graphics set into
 * one parallel set. InitTask loads textures, sound and saved data in stages, then exits.
 */
using System;
using System.Diagnostics;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace test
{
public class AppMain
{
	private static int sDrawCount;
	/// グラフィックコンテキスト
	private static GraphicsContext graphics;
	private static SpriteBatch spriteBatch;

	/// <summary>
	/// The restore handler sets this flag and Update clears it after the task tree has run, so the
	/// tasks see it true for one update. PauseTask reads it to force a pause.
	/// </summary>
	public static bool IsRestored { get; set; }
	/// <summary>
	/// InitTask sets this once the background MPVorbis.Init call has finished, and Update uses it
	/// to gate MPVorbis.Update.
	/// </summary>
	public static bool IsInitSound { get; set; }

	/// グラフィックタスク
	private static XTask sTask;

	private static WallPaperTask sWallPaper;

	public static WallPaperTask WallPaper { get { return sWallPaper; } }

	private static ShaderProgram shaderProgram;
	private static Matrix4 unitScreenMatrix;

	public static bool IsResize { get; set; }
	public static void Main (string[] args)
	{
		// Turns on the scaling to 480 lines that Render applies on non-Vita platforms.
		IsResize = true;
		Initialize();
		BeginRun();
		if (Globals.isVita) {
			// SCE版
			for(;;) {
				// システムイベントのチェック
				Sce.PlayStation.Core.Environment.SystemEvents.CheckEvents();

				// Pad入力
				XInputMan.Process();

				// Vsync
				VSyncRegistry.Process();
				// Update
				Update();
				// 描画
				Render();
			}
		} else {
		// Xbox版
		Stopwatch timer = new Stopwatch();
		timer.Start();
		float time_ms = 0;
		// 初期カウント
		long lastCount = timer.ElapsedTicks;
		for(;;) {

			// Get current tick count
			long currentCount = timer.ElapsedTicks;
			// システムイベントのチェック
			Sce.PlayStation.Core.Environment.SystemEvents.CheckEvents();

			// The do-while runs at least one update per render, even when the time backlog is zero
			// or negative.
			do {
				// Pad入力
				XInputMan.Process();

				// Vsync
				VSyncRegistry.Process();

				// Update
				Update();

				// Each update step uses up one 60 Hz frame, about 16.67 ms.
				time_ms -= 1000.0f / 60;
			} while(time_ms > 0);
			// Elapsed time is added after the updates, so it sets the catch-up for the next frame.
			// For example, starting at 0, one update leaves -16.67; a 40 ms frame then brings it
			// to 23.33, and the next frame runs two updates.
			time_ms += (currentCount - lastCount) * 1000.0f / Stopwatch.Frequency;
			// The cap means a long stall triggers only about six catch-up updates instead of a
			// burst.
			if (time_ms > 100) time_ms = 100;
			lastCount = currentCount;
			// 描画
			Render();
		}
		}
	}

	public static void Initialize ()
	{
		graphics = new GraphicsContext();	// OpenGLコンテキスト
		Globals.graphics = graphics;
		Globals.screenSize = new Sce.PlayStation.Core.Vector2(graphics.Screen.Width, graphics.Screen.Height);

		// 描画モードを無効にする
		graphics.Disable(EnableMode.All);
		// シザー範囲を画面中央の640x480に配置する
		graphics.SetScissor( (graphics.Screen.Width / 2) - (640/2), (graphics.Screen.Height / 2) - (480 / 2), 640, 480 );

		// 深度比較関数を設定する
		graphics.SetDepthFunc(DepthFuncMode.GEqual, true);

		// 共通データを初期化
		Globals.Init(null, graphics, new ContentManager());

		// Vita uses the scissor test without depth; other platforms use depth without scissor.
		if (Globals.isVita) {
			Globals.EnableScissorTest();
			Globals.DisableDepthTest();
		} else {
			Globals.DisableScissorTest(); // XBox360
			Globals.EnableDepthTest();    // XBox360
		}

		// X用の何か
		XLooper.Init();
		XInput.Init();
		SpriteBatch.Init();
		// システムイベントを受信するためハンドラを追加
		SystemEvents.OnRestored += HandleSystemEventsOnRestored;
		// The sprite batch is kept in a static field; Render hands it to Globals before each
		// frame's drawing.
		spriteBatch = new SpriteBatch(graphics);
	}
	private static void HandleSystemEventsOnRestored(object sender, RestoredEventArgs e)
	{
		GC.Collect();
		// 復帰したことを示すフラグのみ立て、処理はフレーム処理側で行う。
		IsRestored = true;
	}

	public static void InitPSS ()
	{
        // Builds the sprite shader and a pixel-to-clip-space matrix into the static fields.
        var screen = graphics.Screen.Rectangle;

        shaderProgram = new ShaderProgram("shaders/sprite.cgx");
        shaderProgram.SetUniformBinding(0, "u_WorldMatrix");
        unitScreenMatrix = new Matrix4(2.0f / screen.Width, 0, 0, 0, 0, -2.0f / screen.Height, 0, 0, 0, 0, 1, 0, -1, 1, 0, 1);
    }

	protected static void BeginRun ()
	{
		VectorMath2.Init();
		EcoBehave.ebInitializeEcoBehave();
		EcoInput.eiInitialize();

		XParallelTaskSet pTask = new XParallelTaskSet();
		XSerialTaskSet subTask = new XSerialTaskSet();

		WGMain wg = new WGMain(false, 640, 480, 60, true);
		XParallelTaskSet g = new XParallelTaskSet();
		sWallPaper = new WallPaperTask(wg, g);

		// subTask is serial, so PauseTask starts only after InitTask calls Exit.
		pTask.Append(sWallPaper, subTask);
		subTask.Append(new InitTask());
		subTask.Append(new PauseTask(wg));

		AppStatus.ManualTaskQueue = new XParallelTaskSet();
		AppStatus.LoadingTaskQueue = new XParallelTaskSet();
		AppStatus.BGMPlayer = new XBGMPlayer();

		// These run in parallel with the wallpaper and the startup chain, and g is the same set
		// passed to the wallpaper.
		pTask.Append( AppStatus.ManualTaskQueue, AppStatus.LoadingTaskQueue, AppStatus.BGMPlayer, g );

		// グラフィックタスクの割り当て
		sTask = pTask;
	}
	private static int colorValue = 0;
	public static void Update ()
	{
		// 入力処理に
		var gamePadData = GamePad.GetData(0);

		// Clear the screen
		graphics.SetClearColor(Globals.clearColor.R, Globals.clearColor.G, Globals.clearColor.B, 255);

		// タスクの更新
		sTask.Task();
		if(IsInitSound) {
			MPVorbis.Update();
		}
		// Cleared after sTask.Task, so every task has had a chance to see the restore.
		IsRestored = false;
		// システムイベントのチェック
		SystemEvents.CheckEvents();
	}

	protected static void EndRun ()
	{
	}

	public static void Render ()
	{
		sDrawCount = 0;
		// Clear the screen
		graphics.Clear();

		// ポリゴンでないものを初期化
		Matrix4 unitScreenMatrix = new Matrix4(2.0f / Globals.screenSize.X, 0, 0, 0, 0, -2.0f / Globals.screenSize.Y, 0, 0, 0, 0, 1, 0, -1, 1, 0, 1);
		// XBOX360版だけのサイズ変更
		// VITAの時だけ不要
		// XBOX360再生面積解像度問題のための対処
		if (!Globals.isVita && IsResize == true) {
			// Scales the 480-line layout to the screen height. For example, a 720-line screen
			// gives 1.5.
			float s = Globals.screenSize.Y / 480;
			// The scale is multiplied in before the projection, so it acts on pixel coordinates.
			unitScreenMatrix = Matrix4.Scale(s, s, 1) * unitScreenMatrix;
		}
		// Published before sTask.Draw, so the tasks draw through this batch between Begin and End.
		Globals.spriteBatch = spriteBatch;
		spriteBatch.Begin(ref unitScreenMatrix);
		sTask.Draw();
		spriteBatch.End();

		// Present the screen
		graphics.SwapBuffers();
		FPSCalc.AfterSwapBuffer();
	}
	/// <summary>
	/// 初期化を行う
	/// </summary>
	class InitTask : XProcess
	{
		LoadTexture mLoadTex;
		int mPhase;
		int mIndex;
		int mCount;
		struct LoadParam
		{
			public Identifiers.TextureId id;
			public string file;
			public LoadParam(Identifiers.TextureId _id, string _file) { id = _id; file = _file; }
		};
		/// <summary>
		/// The textures are loaded one at a time in this order, and each one is registered under
		/// its id.
		/// </summary>
		LoadParam[] mParam = new LoadParam[] {
			new LoadParam(Identifiers.TextureId.WG_TEX_TITLE, "tit"),
			new LoadParam(Identifiers.TextureId.WG_TEX_OP_HI, "op_hi"),
			new LoadParam(Identifiers.TextureId.WG_TEX_MANUAL, "manual"),
		};

		XSerialTaskSet mQueue;
		public InitTask()
		{
			SpriteLoader.LoadContent1st();
			mQueue = new XSerialTaskSet();
			BGQ().Append(mQueue);
		}

		/// <summary>
		/// フレーム毎に呼び出されるルーチン
		/// </summary>
		protected override void OnProcess()
		{
			// Phase 0 starts a texture load, and phase 1 waits for it, registers it and loops back
			// until every entry is done. Phase 2 queues the Vorbis init in the background, phase 3
			// waits for it and queues the data loads, and phase 4 waits again and exits.
			switch (mPhase) {
			case 0:
				mLoadTex = new LoadTexture(mParam[mIndex].file);
				BGQ().Append( mLoadTex );
				mPhase++;
				break;
			case 1:
				if (mLoadTex.Texture != null) {
					SpriteLoader.SetTexture(mParam[mIndex].id, new XTexture(mLoadTex.Texture));
					if (++mIndex < mParam.Length) {
						mPhase = 0;
					} else {
						mPhase++;
					}
				}
				break;
			case 2:
				mQueue.Append( new XBGCall(MPVorbis.Init) );
				mPhase++;
				break;
			case 3:
				// An empty serial queue means every queued background call has finished.
				if (mQueue.Count == 0) {
					IsInitSound = true;
					// 完了
					mQueue.Append(new XBGCall(ManualTask.Init));
					mQueue.Append(new XBGCall(LoadFunc));
					mQueue.Append(new XBGCall(LoadReplay));
					mQueue.Append(new XBGCall(wgSprite.Init));
					mPhase++;
				}
				break;
			case 4:
				if (mQueue.Count == 0) {
					GC.Collect();
					Exit();
				}
				break;
			}
		}
		void LoadFunc()
		{
			WorkAccessor.Work().wgwScoreTable.Load();
			wgSetting.Load();
		}

		void LoadReplay()
		{
			WGWork.InitReplay();
		}

		protected override void OnDraw()
		{
			PrintFacade.Locate(25, 28);
			// Shows 0 to 3 dots, adding one every 20 draws and wrapping after 80.
			PrintFacade.PrintS("NOW LOADING" + new string('.', mCount / 20));
			mCount = (mCount + 1) % 80;
		}
	}
}
}

public class UserApp
{
	private const int indexSize = 4; // index size of bytes
	private float[] texcoords = { 0, 0, 0, 1, 1, 0, 1, 1 };
	private float[] colors = { 1,1,1,1, 1,1,1,1, 1,1,1,1, 1,1,1,1};
	private static float[] vertices = new float[12];
	private ushort[] indices = null;
	private Sce.PlayStation.Core.Graphics.Texture2D texture;
	private ShaderProgram shaderProgram;

	private Sce.PlayStation.Core.Graphics.VertexBuffer vertexBuffer;
	private GraphicsContext graphics;

	private int Width;
	private int Height;



	private Sce.Pss.Utility.SimpleSprite mSprite;
	private Matrix4 unitScreenMatrix;

	public UserApp()
	{
	}
	private Sce.PlayStation.Core.Vector3 mCoord;
	public void Init(GraphicsContext _graphics)
	{
		graphics = _graphics;

		var screen = graphics.Screen.Rectangle;
		texture = new Sce.PlayStation.Core.Graphics.Texture2D("resource/mmm.png", false);
		shaderProgram = new ShaderProgram("shaders/sprite.cgx");
		shaderProgram.SetUniformBinding(0, "u_WorldMatrix");
		Width = texture.Width;
		Height = texture.Height;
		// Maps pixel coordinates to clip space, with y flipped so the top is +1.
		unitScreenMatrix = new Matrix4(2.0f / screen.Width, 0, 0, 0, 0, -2.0f / screen.Height, 0, 0, 0, 0, 1, 0, -1, 1, 0, 1);
		mSprite = new Sce.Pss.Utility.SimpleSprite(graphics, texture);
	}

	public void Update()
	{
		var gamePadData = GamePad.GetData(0);
		float v = 4;
		// Moves the sprite 4 pixels per update for each held direction; Up decreases Y because
		// screen y grows downward.
		if( (gamePadData.Buttons & GamePadButtons.Left) != 0 ) mCoord.X -= v;
		if( (gamePadData.Buttons & GamePadButtons.Right) != 0 ) mCoord.X += v;
		if( (gamePadData.Buttons & GamePadButtons.Up) != 0 ) mCoord.Y -= v;
		if( (gamePadData.Buttons & GamePadButtons.Down) != 0 ) mCoord.Y += v;
		mSprite.Position = mCoord;
	}
	/// <summary>
	/// Render the two-dimensional output.
	/// </summary>
	public void Render()
	{
		// The shader, texture and matrix are bound before the sprite draws with them.
		graphics.SetShaderProgram(shaderProgram);
		graphics.SetTexture(0, texture);
		shaderProgram.SetUniformValue(0, ref unitScreenMatrix);

		mSprite.Render();
	}

}

internal class TestTask : XProcess
{
	public TestTask()
	{
		// スタートアップでも初期化処理を設定できるらしいが・・・。

		var assembly = System.Reflection.Assembly.GetExecutingAssembly();
		// Opens the embedded resource as a UTF-8 text reader.
		var stream = new System.IO.StreamReader(assembly.GetManifestResourceStream("PSSChiebura.sound.config.txt"), System.Text.Encoding.GetEncoding("utf-8"));
	}
	protected override void OnProcess()
	{
	}
}
