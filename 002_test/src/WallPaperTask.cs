/*
 * Draws the wallpaper around the play area and sets the depth and scissor test state for it. In
 * main mode it draws four border strips at brightness mBright while CenterAlpha is below 1; manual
 * mode draws the whole image at quarter brightness; none draws nothing. The nested HiWallPaper
 * task, added to the high queue passed to the constructor, draws the whole image with CenterAlpha
 * as its alpha, so In and Out fade that layer. OnProcess raises the brightness toward the
 * WALL_BRIGHT setting, steps the fade, and on Vita turns the wallpaper off while brightness is 0.
 * Any change of mode or of mEnable calls Update to reset the test state.
 */
using System.Linq;

using Sce.PlayStation.Core;


public class WallPaperTask : XProcess {
	public enum MODE {
		main,
		manual,
		none
	}
	
	MODE mMode = MODE.main;
	/// <summary>
	/// The setter calls Update only when the mode actually changes.
	/// </summary>
	public MODE Mode {
		get{return mMode;}
		set{
			if(value != mMode) {
				mMode = value;
				Update();
			}
		}
	}

	/// <summary>
	/// Advances from 0 to 1 once the main texture exists, then to 2, where it stays.
	/// </summary>
	int mPhase = 0;

	/// <summary>
	/// Each row is destination x, y then source x, y, width, height in the main texture; OnDraw
	/// shifts the destination by (-160, -32). Rows 0 and 1 are the left and right 160-pixel strips
	/// at full height, rows 2 and 3 the top and bottom 32-pixel strips: row 3 draws source (160,
	/// 976, 640, 32) at (0, 480).
	/// </summary>
	static int[,] sParam = new int[,] {
		{0,0, 0,464, 160,544},
		{800,0, 800,464, 160,544},
		{160,0, 160,464, 640,32},
		{160,512,160,976, 640,32},
	};

	/// <summary>
	/// mCenterAlpha stays in 0..1; mAdd is the per-frame step, and 0 means no fade is running.
	/// </summary>
	float mCenterAlpha = 0.0f;
	float mAdd = 0.0f;
	/// <summary>
	/// Used as a percentage of full colour: 80 draws at 0.8 brightness.
	/// </summary>
	int mBright = 0;
	int mBrightPhase = 0;
	bool mEnable = false;

	XTask mMain = null;
	HiWallPaper mHiWall = null;
	XParallelTaskSet mHiQueue = null;
	class HiWallPaper : XTask {
		WallPaperTask mOwner;
		public HiWallPaper(WallPaperTask owner) {
			mOwner = owner;
		}
		protected override void OnTask() {
		}
		protected override void OnDraw() {
			// Draws the whole 960x544 image at (-160, -32) with CenterAlpha as alpha, at layer
			// depth -1 in main mode and 0.1 otherwise.
			Globals.spriteBatch.Draw(SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MAIN].Texture(), new Vector2(-160,-32), new Microsoft.Xna.Framework.Rectangle(0,464,960,544), new Microsoft.Xna.Framework.Graphics.Color(1,1,1,mOwner.CenterAlpha), 0, Vector2.Zero, Vector2.One, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, mOwner.Mode!=MODE.main ? 	0.1f : -1 );
		}

	}

	/// <summary>
	/// Enable finds mEnable false at construction and so runs Update itself; the explicit Update
	/// after it applies the same state again.
	/// </summary>
	public WallPaperTask(XTask main,XParallelTaskSet hiQueue) {
		mHiWall = new HiWallPaper(this);
		mHiQueue = hiQueue;
		mHiQueue.Append(mHiWall);
		mMain = main;
		Enable();
		Update();
	}

	private void Update() {
		switch(mMode) {
		case MODE.main:
			// In main mode the depth test is used, except on Vita while the wallpaper is disabled,
			// where the scissor test takes its place.
			if (mEnable || !Globals.isVita) {
				Globals.DisableScissorTest();
				Globals.EnableDepthTest();
			} else {
				Globals.EnableScissorTest();
				Globals.DisableDepthTest();
			}
			break;
		case MODE.manual:
		case MODE.none:
			Globals.DisableScissorTest();
			Globals.DisableDepthTest();
			break;
		}
	}

	public bool IsEnable() {
		return mEnable;
	}
	public void Enable() {
		if (!mEnable) {
			mEnable = true;
			Update();
		}
	}
	public void Disable() {
		if (mEnable) {
			mEnable = false;
			Update();
		}
	}

	public void In(int time=15) {
		// In(15) sets mAdd to -1/15, taking CenterAlpha from 1 to 0 over 15 frames; Out raises it
		// the same way. A time of 0 gives an infinite step, so the alpha clamps at its limit in
		// one frame.
		mAdd = -1.0f/time;
	}
	public void Out(int time=15) {
		mAdd = 1.0f/time;
	}
	public MSprite CreateTopInSprite() {
		// The sprite covers the whole image and is added to the high queue before being returned.
		MSprite ret = new MSprite(SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MAIN],new Microsoft.Xna.Framework.Rectangle(0,464,960,544));
		mHiQueue.Append(ret);
		ret.SetCoord(320, 240);
		// The centre (480, 272) is half of 960x544, so the image is centred at (320, 240); with a
		// screen height of 544 the scale is 1. It starts with alpha 0 and the current brightness.
		ret.SetCenter(480,272);
		ret.SetScale(Globals.screenSize.Y/544.0f);

		float br = mBright/100.0f;
		ret.SetColor(new Microsoft.Xna.Framework.Graphics.Color(br,br,br,0));
		return ret;
	}

	public bool IsFade {
		get{return mAdd != 0;}
	}

	public float CenterAlpha {
		get {return mCenterAlpha;}
	}

	protected override void OnProcess() {
		// 明るさ計算
		switch(mBrightPhase) {
		case 0:
			// Waits for the settings and the main texture, then raises brightness by 5 per frame
			// up to the setting: a setting of 80 is reached after 16 frames, and a value that is
			// not a multiple of 5 is clamped to it.
			if (wgSetting.IsInit) {
				if (SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MAIN] != null) {
					int th = wgSetting.Get(wgSetting.OPTION.WALL_BRIGHT);
					mBright+=5;
					if (mBright >= th) {
						mBright = th;
						mBrightPhase++;
					}
				}
			}
			break;
		case 1:
			// After the ramp, brightness follows the setting directly each frame.
			mBright = wgSetting.Get(wgSetting.OPTION.WALL_BRIGHT);
			break;
		}

		// Runs every frame, but Enable and Disable call Update only when the state changes.
		if (mBright==0 && Globals.isVita) Disable();
		else Enable();

		// フェードイン・アウト
		if (mAdd != 0) {
			// The fade stops and clamps at 1 when rising or at 0 when falling.
			mCenterAlpha += mAdd;
			if (mAdd > 0) {
				if (mCenterAlpha >= 1.0f) {
					mCenterAlpha = 1.0f;
					mAdd = 0;
				}
			} else {
				if (mCenterAlpha <= 0.0f) {
					mCenterAlpha = 0.0f;
					mAdd = 0;
				}
			}
		}

		// Phase 0 waits for the main texture; phase 1 moves on in the next frame.
		switch(mPhase) {
		case 0:
			if (SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MAIN] != null) {
				mPhase++;
			}
			break;
		case 1:
			mPhase++;
			break;
		}
	}
	protected override void OnDraw() {
		// 必要ないとき
		if (mMode==MODE.none) return;

		// Manual mode draws even while disabled, at a fixed 0.25 brightness scaled to the screen
		// height.
		if (mMode == MODE.manual) {
			float br = 0.25f;
			Globals.spriteBatch.Draw(SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MAIN].Texture(), new Vector2(320,240),new Microsoft.Xna.Framework.Rectangle(0,464,960,544),new Microsoft.Xna.Framework.Graphics.Color(br,br,br,1),0,new Vector2(480,272),Vector2.One*Globals.screenSize.Y/544.0f,Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0.0f);
			return;
		}
		
		if (!mEnable) return;

		// Once CenterAlpha reaches 1 the border strips are no longer drawn.
		if (mCenterAlpha < 1.0f) {
			if (SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MAIN] != null) {
				float br = mBright/100.0f;
				if (mMode == MODE.main) {
					for(int i = 0; i < sParam.GetLength(0);i++) {
						Globals.spriteBatch.Draw(SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MAIN].Texture(),new Vector2(sParam[i,0]-160,sParam[i,1]-32),new Microsoft.Xna.Framework.Rectangle(sParam[i,2],sParam[i,3],sParam[i,4],sParam[i,5]),new Microsoft.Xna.Framework.Graphics.Color(br,br,br,1),0,new Vector2(0,0), Vector2.One,Microsoft.Xna.Framework.Graphics.SpriteEffects.None, -1.0f);
					}
				}
			}
		}
	}
}
