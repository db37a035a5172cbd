/*
 * Builds the game's per-frame button word from pad 0 through XInputMan and runs a replay buffer
 * holding one button word per frame. eiProcess keeps the previous word for press detection and
 * maps pad bits to InputFacade bits. It then either appends the word to the buffer in record mode
 * or reads the next stored word into mBtRep. eiButton and eiPress return live or replayed state
 * according to mRepMode. InputFacade forwards static calls to the instance made by eiInitialize,
 * and XInputMan.Process has to run before eiProcess each frame for KeyAt to hold fresh keys.
 */
using Sce.PlayStation.Core;
using Vec2 = Sce.PlayStation.Core.Vector2;

class EcoInput {
    private Microsoft.Xna.Framework.PlayerIndex mInputIndex = Microsoft.Xna.Framework.PlayerIndex.One;
    /// <summary>
    /// One uint per frame, so 262144 frames fit.
    /// </summary>
    private const uint EI_REPLAY_BUFFER_SIZE = (256 * 1024);

    static EcoInput mThis = null;

    uint mBt;
    uint mBtPast;
    uint mBtRep;
    uint mBtRepPast;
    Vec2 mLeftStick;
    float mLeftTrigger;
    float mRightTrigger;
    int mMsX, mMsY;
    int mMsVX, mMsVY;

    uint    mBufp;
    bool    mRepMode;
    bool    mRecMode;
    uint[]    mRepBuf;


    void ClearRepBuf()
    {
        for (uint i = 0; i < EI_REPLAY_BUFFER_SIZE; i++)
            mRepBuf[i] = 0;
    }

    /// <summary>
    /// Fills the buffer from index 0 and leaves mBufp at the loaded length, so eiResetRep is needed
    /// before playback starts at frame 0; data longer than the buffer makes CopyTo throw.
    /// </summary>
    public void LoadReplay(byte[] src)
    {
        uint[] buffer = XCompless.ArrayByteToUInt(src);
        buffer.CopyTo(mRepBuf, 0);
        mBufp = (uint)buffer.Length;
    }


    public EcoInput()
    {
        mBt = 0;
        mBtPast = 0;
        mBtRep = 0;
        mBtRepPast = 0;
        mLeftStick.X = mLeftStick.Y = 0;
        mLeftTrigger = mRightTrigger = 0;
        mMsX = mMsY = 0;
        mMsVX = mMsVY = 0;
        mBufp = 0;
        mRepMode = mRecMode = false;
        mRepBuf = new uint[EI_REPLAY_BUFFER_SIZE];
        ClearRepBuf();
    }

    protected virtual void Delete()
    {
        mRepBuf = null;
    }


    public static void eiInitialize()
    {
        mThis = new EcoInput();
    }
    public static void eiDispose()
    {
        mThis.Delete();
        mThis = null;
    }

    public void eiProcess()
    {
        mBtPast = mBt;
        mBt = 0;
        uint eiKEY = XInputMan.KeyAt(0);
        if ((eiKEY & XInput.KEY_UP) != 0)	{ mBt |= InputFacade.EI_BUTTON_UP; }
        if ((eiKEY & XInput.KEY_DOWN) != 0) { mBt |= InputFacade.EI_BUTTON_DOWN; }
        if ((eiKEY & XInput.KEY_LEFT) != 0) { mBt |= InputFacade.EI_BUTTON_LEFT; }
        if ((eiKEY & XInput.KEY_RIGHT) != 0) { mBt |= InputFacade.EI_BUTTON_RIGHT; }
        if ((eiKEY & XInput.KEY_A) != 0) { mBt |= InputFacade.EI_BUTTON_1; }
        if ((eiKEY & XInput.KEY_B) != 0) { mBt |= InputFacade.EI_BUTTON_2; }
        if ((eiKEY & XInput.KEY_START) != 0) { mBt |= InputFacade.EI_BUTTON_START; }
        // A, L and R all set EI_BUTTON_1, so any of them counts as the same game button.
        if ((eiKEY & XInput.KEY_L) != 0) { mBt |= InputFacade.EI_BUTTON_1; }
        if ((eiKEY & XInput.KEY_R) != 0) { mBt |= InputFacade.EI_BUTTON_1; }
        mLeftStick = XInputMan.LeftStickAt(0, 0f);
        mLeftTrigger = 0;
        mRightTrigger = 0;

        // Recording stores only the button word and stops quietly once the buffer is full.
        if (mRecMode)
        {
            if (mBufp < EI_REPLAY_BUFFER_SIZE)
            {
                Vec2 LS = mLeftStick;
                if ((mBt & (InputFacade.EI_BUTTON_LEFT)) != 0) LS.X -= 1.0f;
                if ((mBt & (InputFacade.EI_BUTTON_RIGHT)) != 0) LS.X += 1.0f;
                if ((mBt & (InputFacade.EI_BUTTON_UP)) != 0) LS.Y -= 1.0f;
                if ((mBt & (InputFacade.EI_BUTTON_DOWN)) != 0) LS.Y += 1.0f;
                LS.X = VectorMath2.Clamp(LS.X, -1f, 1f);
                LS.Y = VectorMath2.Clamp(LS.Y, -1f, 1f);
                mRepBuf[mBufp++] = mBt;
            }
        }
        else
        {
            // Outside record mode the cursor advances every frame, even while mRepMode is false.
            // On the first frame the previous word equals the current one, so a button held in
            // recorded frame 0 gives no press.
            mBtRepPast = (mBufp == 0) ? mRepBuf[0] : mBtRep;
            if (mBufp < EI_REPLAY_BUFFER_SIZE)
            {
                mBtRep = mRepBuf[mBufp++];
            }
            else
            {
                // Past the end, playback reads as no buttons held.
                mBtRep = 0;
            }
        }
    }



    public uint eiCheckBufp() { return mBufp; }
    public uint eiCheckBufSize() { return 0; }
    public uint eiCheckCapacity() { return 0; }


    public uint eiButton() { return (mRepMode) ? mBtRep : mBt; }
    /// <summary>
    /// Bits set now but not in the previous frame: a past value of 0x101 and a current value of
    /// 0x111 give (0x101 ^ 0x111) &amp; 0x111 = 0x010.
    /// </summary>
    public uint eiPress()  { return (mRepMode) ? (mBtRepPast ^ mBtRep) & mBtRep : (mBtPast ^ mBt) & mBt; }
    public Vec2 eiLeftStick() { return mLeftStick; }
    public float eiLeftTrigger() { return mLeftTrigger; }
    public float eiRightTrigger() { return mRightTrigger; }
    public int eiMouseX()  { return mMsX; }
    public int eiMouseY()  { return mMsY; }
    public int eiMouseVX() { return mMsVX; }
    public int eiMouseVY() { return mMsVY; }

    public static EcoInput eiThis() { return mThis; }


    /// <summary>
    /// Rewinds the shared cursor used by both recording and playback.
    /// </summary>
    public void eiResetRep() { mBufp = 0; }
    public bool eiCheckRecMode() { return mRecMode; }
    public uint eiCheckRecSize() { return mBufp; }
    public void eiSetRepMode(bool a) { mRepMode = a; }
    public void eiSetRecMode(bool a) { mRecMode = a; }
    public uint[] eiReplayBuffer() { return mRepBuf; }

    public Microsoft.Xna.Framework.PlayerIndex InputIndex
    {
        get { return mInputIndex; }
        set { mInputIndex = value; }
    }
}

class InputFacade
{
	public static void Process()			{ EcoInput.eiThis().eiProcess(); }
	public static uint Button()				{ return EcoInput.eiThis().eiButton(); }
	public static uint Press()				{ return EcoInput.eiThis().eiPress(); }
	public static int  MouseX()				{ return EcoInput.eiThis().eiMouseX(); }
	public static int  MouseY()				{ return EcoInput.eiThis().eiMouseY(); }
	public static int  MouseVX()			{ return EcoInput.eiThis().eiMouseVX(); }
	public static int  MouseVY()			{ return EcoInput.eiThis().eiMouseVY(); }
	public static Vec2 LeftStick()			{ return EcoInput.eiThis().eiLeftStick(); }
	public static float LeftTrigger()		{ return EcoInput.eiThis().eiLeftTrigger(); }
	public static float RightTrigger()		{ return EcoInput.eiThis().eiRightTrigger(); }
	/// <summary>
	/// Game button bits; the directions sit at 0x100 to 0x800, apart from the XInput KEY_ bit
	/// layout they are mapped from.
	/// </summary>
	public const uint EI_BUTTON_1 = 0x00000001;
	public const uint EI_BUTTON_2 = 0x00000002;
	public const uint EI_BUTTON_3 = 0x00000004;
	public const uint EI_BUTTON_4 = 0x00000008;
	public const uint EI_BUTTON_START = 0x00000010;
	public const uint EI_BUTTON_UP	= 0x00000100;
	public const uint EI_BUTTON_DOWN = 0x00000200;
	public const uint EI_BUTTON_LEFT = 0x00000400;
	public const uint EI_BUTTON_RIGHT = 0x00000800;
}
