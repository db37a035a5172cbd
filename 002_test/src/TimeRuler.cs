/*
 * Profiles one frame by recording named time intervals against a stopwatch and drawing each
 * interval as a colored bar near the bottom of the screen. Start resets the clock and the interval
 * table each frame and toggles visibility on an L press. Begin and End stamp an interval's start
 * and end ticks under its name. Draw converts ticks to milliseconds, writes one quad per interval
 * into a preallocated buffer and draws them all with a single call. The calls must run in order
 * each frame: Start, then Begin before End for each name, then Draw.
 */
using System.Collections.Generic;

/// <summary>
/// テスト用の実行速度計測
/// </summary>
public class TimeRuler
{
	/// @brief コンストラクタ
	public TimeRuler()
	{
		mShader = new Sce.PlayStation.Core.Graphics.ShaderProgram("/Application/shaders/Diffuse.cgx");
		mShader.SetUniformBinding(0, "u_WorldMatrix");
		// Sizes the shared vertex, color and index arrays for 32 bars per frame.
		mBuffer.Init(32);
	}

	/// @brief 計測開始
	public void Start()
	{
		mCheckPoints.Clear();
		mTimer.Reset();
		mTimer.Start();
		uint key = XInputMan.KeyAt(0);
		// Toggles visibility only on the frame L goes from released to pressed, so holding
		// it does not flicker.
		if ((key & XInput.KEY_L & (mLastKey ^ key)) == XInput.KEY_L) {
			mHide = !mHide;
		}
		mLastKey = key;
	}

	/// @brief 測定開始ポイント
	public void Begin(string name, Microsoft.Xna.Framework.Graphics.Color color)
	{
		CheckPoint cp;
		// End starts equal to start, so a Begin with no matching End draws a zero-width bar.
		cp.startTicks = cp.endTicks = mTimer.ElapsedTicks;
		cp.color = color;
		// Reusing a name in the same frame replaces the earlier interval.
		mCheckPoints[name] = cp;
	}

	/// @brief 測定終了
	public void End(string name)
	{
		// The name must have had Begin called since the last Start, or the dictionary indexer
		// throws KeyNotFoundException.
		CheckPoint cp = mCheckPoints[name];
		cp.endTicks = mTimer.ElapsedTicks;
		mCheckPoints[name] = cp;
	}

	/// <summary>四角形を描く</summary>
	void DrawBox(float x, float y, float w, float h, Microsoft.Xna.Framework.Graphics.Color color)
	{
		Sce.PlayStation.Core.Vector2 p = new Sce.PlayStation.Core.Vector2(x, y);
		// Each quad uses 12 floats (4 vertices of x, y, z) and 16 color floats (4 vertices of
		// RGBA). The corners are written as v0=(x,y), v1=(x,y+h), v2=(x+w,y) and v3=(x+w,y+h),
		// which match the index pattern 0,1,2 and 1,2,3 built in Init.
		int ii = mIndex * 12;
		mBuffer.vertex[ii + 0] = mBuffer.vertex[ii + 3] = p.X;
		mBuffer.vertex[ii + 1] = mBuffer.vertex[ii + 7] = p.Y;
		mBuffer.vertex[ii + 6] = mBuffer.vertex[ii + 9] = p.X + w;
		mBuffer.vertex[ii + 4] = mBuffer.vertex[ii + 10] = p.Y + h;
		mBuffer.vertex[ii + 2] = mBuffer.vertex[ii + 5] = mBuffer.vertex[ii + 8] = mBuffer.vertex[ii + 11] = -1;
		for (int j = 0; j < 16; j += 4) {
			ii = mIndex * 16 + j;
			mBuffer.color[ii + 0] = (float)color.R / 255;
			mBuffer.color[ii + 1] = (float)color.G / 255;
			mBuffer.color[ii + 2] = (float)color.B / 255;
			mBuffer.color[ii + 3] = (float)color.A / 255;
		}
		mIndex++;
	}

	/// @brief 測定結果を描画
	public void Draw(float len_ms = 50.0f)
	{
		if (mHide) {
			return;
		}

		var screen = Globals.graphics.Screen.Rectangle;
		// Maps pixel coordinates to clip space. x goes from 0 to width into -1 to 1, and y is
		// flipped so the top of the screen is +1.
		Sce.PlayStation.Core.Matrix4 unitScreenMatrix = new Sce.PlayStation.Core.Matrix4(2.0f / screen.Width, 0, 0, 0, 0, -2.0f / screen.Height, 0, 0, 0, 0, 1, 0, -1, 1, 0, 1);
		Globals.graphics.SetShaderProgram(mShader);
		mShader.SetUniformValue(0, ref unitScreenMatrix);
		foreach (var p in mCheckPoints) {
			float st_ms = p.Value.startTicks * 1000f / System.Diagnostics.Stopwatch.Frequency;
			float ed_ms = p.Value.endTicks * 1000f / System.Diagnostics.Stopwatch.Frequency;
			// Each millisecond spans len_ms pixels. With the default of 50, an interval from 2 ms
			// to 3.5 ms becomes a bar from x=300 to x=375, 75 pixels wide.
			st_ms *= len_ms;
			ed_ms *= len_ms;
			// Every bar is 8 pixels tall and sits on the same row, 40 pixels above the bottom
			// edge, so overlapping intervals draw over each other.
			DrawBox(200 + st_ms, Globals.screenSize.Y - 32 * 2 - 8 + 32, ed_ms - st_ms, 8, p.Value.color);
		}
		if (mIndex > 0) {
			mBuffer.vertexBuffer.SetVertices(0, mBuffer.vertex);
			mBuffer.vertexBuffer.SetVertices(1, mBuffer.color);
			Globals.graphics.SetVertexBuffer(0, mBuffer.vertexBuffer);
			mBuffer.vertexBuffer.SetIndices(mBuffer.indices);
			// Each quad is drawn as 6 vertices through the index buffer. mIndex is then reset, so
			// the next frame refills the arrays from the start.
			Globals.graphics.DrawArrays(Sce.PlayStation.Core.Graphics.DrawMode.Triangles, 0, 6 * mIndex);
			mIndex = 0;
		}
	}

	Sce.PlayStation.Core.Graphics.ShaderProgram mShader;
	int mIndex;
	bool mHide;


	/// @brief 計測区間
	struct CheckPoint
	{
		public long startTicks;
		public long endTicks;
		public Microsoft.Xna.Framework.Graphics.Color color;
	}

	System.Diagnostics.Stopwatch mTimer = new System.Diagnostics.Stopwatch();
	Dictionary<string, CheckPoint> mCheckPoints = new Dictionary<string, CheckPoint>();
	uint mLastKey;

	struct BuffStruct
	{
		public Sce.PlayStation.Core.Graphics.VertexBuffer vertexBuffer;
		public float[] vertex;
		public float[] color;
		public ushort[] indices;
		public void Init(int max)
		{
			vertex = new float[max * 12];
			color = new float[max * 16];
			indices = new ushort[max * 6];
			// Quad i uses vertices 4i to 4i+3. For example, quad 1 gets indices 4,5,6,5,6,7.
			for (int i = 0; i < max; i++) {
				int ii = i * 6;
				ushort ii2 = (ushort)(i * 4);
				indices[ii + 0] = ii2;
				indices[ii + 1] = (ushort)(ii2 + 1);
				indices[ii + 2] = (ushort)(ii2 + 2);
				indices[ii + 3] = (ushort)(ii2 + 1);
				indices[ii + 4] = (ushort)(ii2 + 2);
				indices[ii + 5] = (ushort)(ii2 + 3);

			}
			int numVertices = 4 * max;
			int numIndices = 6 * max; 
			Sce.PlayStation.Core.Graphics.VertexFormat[] f = new Sce.PlayStation.Core.Graphics.VertexFormat[]{
				Sce.PlayStation.Core.Graphics.VertexFormat.Float3,
				Sce.PlayStation.Core.Graphics.VertexFormat.Float4,
			};
			vertexBuffer = new Sce.PlayStation.Core.Graphics.VertexBuffer(numVertices, numIndices, f);
		}
	}
	BuffStruct mBuffer = new BuffStruct();
}
