/*
 * Abstract input source: a subclass fills mKey, mKeyPressed and the stick vectors in OnVSync, and
 * VSync runs that and then steps a key-repeat state machine. Construction registers the instance
 * with VSyncRegistry, whose Process calls VSync on every registered source, and OnDelete
 * unregisters it. Init picks the decide and cancel bits from the system button setting; until it
 * runs, both read 0.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;

abstract class XInput : XTask, IVSync
{
    protected bool mLeftStickToKey = false;

    protected bool mRightStickToKey = false;

    public static uint KEY_DECIDE
    {
        get { return sKeyDecide; }
    }
    
    public static uint KEY_CANCEL
    {
        get { return sKeyCancel; }
    }

    public const uint KEY_UP = (1 << 0);
	public const uint KEY_DOWN = (1 << 1);
	public const uint KEY_LEFT = (1 << 2);
	public const uint KEY_RIGHT = (1 << 3);
	public const uint KEY_A = (1 << 4);
	public const uint KEY_B = (1 << 5);
	public const uint KEY_X = (1 << 6);
	public const uint KEY_Y = (1 << 7);
	public const uint KEY_START = (1 << 8);
	public const uint KEY_BACK = (1 << 9);
	public const uint KEY_L = (1 << 10);
	public const uint KEY_R = (1 << 11);
	public const uint KEY_DIR = (KEY_UP | KEY_DOWN | KEY_LEFT | KEY_RIGHT);

    private static uint sKeyDecide = 0;
    private static uint sKeyCancel = 0;

    protected uint mKey;
	protected uint mKeyPressed;
	protected uint mLastKey;
	protected Vector2 mLeftStick;
	protected Vector2 mRightStick;
	private VSyncRegistry mVSync;
	
	private uint mRepeatKeyMask;
	private uint mRepeatWait1;
	private uint mRepeatWait2;
	private uint mRepeatCount;
	private uint mRepeatPhase;
	private uint mRepeatPress = 0;

    public XInput()
    {
        mVSync = new VSyncRegistry(this);
    }


    public static void Init()
    {
        // XInputMan maps Circle to KEY_A, so with Circle as enter, decide is A and cancel is B.
        if (SystemParameters.GamePadButtonMeaning == GamePadButtonMeaning.CircleIsEnter)
        {
            sKeyDecide = KEY_A;
            sKeyCancel = KEY_B;
        }
        else
        {
            sKeyDecide = KEY_B;
            sKeyCancel = KEY_A;
        }
    }

    protected override void OnDelete()
	{
		mVSync.Delete();
		base.OnDelete();
	}
	
	protected abstract void OnVSync();
	
	public void VSync()
	{
		OnVSync();

		// リピートキー更新
		mRepeatPress = 0;
		// Phase 0 waits for a fresh press of a masked key. Phase 1 holds for mRepeatWait1 frames
		// before the first repeat, and phase 2 repeats every mRepeatWait2 frames. Releasing all
		// masked keys returns to phase 0. With waits of 20 and 5, a press at frame 0 repeats at
		// frames 20, 25 and 30.
		switch (mRepeatPhase) {
		case 0:
			if ((mRepeatKeyMask & KeyPressed()) != 0) {
				mRepeatCount = 0;
				mRepeatPhase ++;
			}
			break;
		case 1:
			if ((mRepeatKeyMask & Key()) != 0) {
				if (++ mRepeatCount >= mRepeatWait1) {
					// A repeat reports every key held, not only the masked ones.
					mRepeatPress = Key();
					mRepeatCount = 0;
					mRepeatPhase ++;
				}
			} else {
				mRepeatPhase = 0;
			}
			break;
		case 2:
			if ((mRepeatKeyMask & Key()) != 0) {
				if (++ mRepeatCount >= mRepeatWait2) {
					mRepeatPress = Key();
					mRepeatCount = 0;
				}
			} else {
				mRepeatPhase = 0;
			}
			break;
		}
	}
	
	public uint Key()
	{
		return mKey;
	}
	
	public bool Key(uint mask)
	{
		return (mKey & mask) != 0;
	}
	
	/// <summary>
	/// Includes repeat presses; the mask overload below tests only real presses.
	/// </summary>
	public uint KeyPressed()
	{
		return mKeyPressed | mRepeatPress;
	}
	
	public bool KeyPressed(uint mask)
	{
		return (mKeyPressed & mask) != 0;
	}

    public bool LeftStickToKey
    {
        get { return mLeftStickToKey; }
        set { mLeftStickToKey = value; }
    }

    public bool RightStickToKey
    {
        get { return mRightStickToKey; }
        set { mRightStickToKey = value; }
    }
	
	public Vector2 LeftStick(float a)
	{
		return StickCalc(ref mLeftStick, a);
	}
	
	public Vector2 RightStick(float a)
	{
		return StickCalc(ref mRightStick, a);
	}
	
	/// <summary>
	/// Dead zone of radius a, with the rest rescaled to 0..1 along the same angle: a = 0.25 and v =
	/// (0.625, 0) give t = (0.625 - 0.25) / 0.75 = 0.5, so the result is (0.5, 0); t above 1 is
	/// clamped to 1.
	/// </summary>
	private Vector2 StickCalc(ref Vector2 v, float a)
	{
		float r = v.X * v.X + v.Y * v.Y;
		if (r > a * a) {
			r = (float)System.Math.Sqrt(r);
			float t = (r - a) / (1.0f - a); if (t > 1) { t = 1; }
			float angle = (float)System.Math.Atan2(v.Y, v.X);
			return new Vector2((float)System.Math.Cos(angle) * t, (float)System.Math.Sin(angle) * t);
		} else {
			return new Vector2(0, 0);
		}
	}
	
	public void SetKeyRepeat(uint key, uint wait1, uint wait2)
	{
		mRepeatKeyMask = key;
		mRepeatWait1 = wait1;
		mRepeatWait2 = wait2;
		mRepeatCount = 0;
		mRepeatPhase = 0;
		mRepeatPress = 0;
	}
}
