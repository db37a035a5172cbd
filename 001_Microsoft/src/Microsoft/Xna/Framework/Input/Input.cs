/*
 * Adapts the Sce GamePad API to XNA-style input types. GamePad.GetState reads the Sce GamePadData
 * for the player's index and has a fresh GamePadState convert it. That state's Update hands the
 * same data to its DPad and Buttons structs, and each rebuilds a private bitmask from
 * data.Buttons. The D-pad and button properties then test one bit each and return Pressed or
 * Released. Sticks, triggers and several XNA buttons read nothing from the data and report zero or
 * Released.
 */
using System;

namespace Microsoft.Xna.Framework.Input
{
	internal class Input
	{
		private static int sDummy = 0;
	}

	//--------------------------------------------------------------------------------------------------
	//! GamePad
	// This class exposes the following as structs for efficiency:
	// - GamePadState
	//--------------------------------------------------------------------------------------------------
	public static class GamePad
	{
		/// <summary>
		/// Returns an empty capabilities struct; GamePadCapabilities has no members.
		/// </summary>
		public static GamePadCapabilities GetCapabilities( PlayerIndex playerIndex )
		{
			return default(GamePadCapabilities);
		}

		public static GamePadState GetState( PlayerIndex playerIndex )
		{
			// ret must be a local variable. Update changes the struct in place, and that change
			// would be lost on a copy.
			GamePadState ret = new GamePadState();
			// The PlayerIndex value is cast and passed as the Sce pad number.
			Sce.PlayStation.Core.Input.GamePadData data = Sce.PlayStation.Core.Input.GamePad.GetData((int)playerIndex);
			ret.Update( data );
			return ret;
		}

		public static GamePadState GetState( PlayerIndex playerIndex, GamePadDeadZone deadZoneMode ) 
		{
			// The sticks read zero here, so the dead zone leaves the state as it is.
			return GetState( playerIndex );
		}

		/// <summary>
		/// Returns false and drives no motor.
		/// </summary>
		public static bool SetVibration( PlayerIndex playerIndex, float leftMotor, float rightMotor ) 
		{
			return false;
		}
	}

	//--------------------------------------------------------------------------------------------------
	//! GamePadCapabilities
	//--------------------------------------------------------------------------------------------------
	public struct GamePadCapabilities
	{
	}

	//--------------------------------------------------------------------------------------------------
	//! GamePadState
	//--------------------------------------------------------------------------------------------------
	public struct GamePadState
	{
		/// <summary>
		/// Rebuilt by Update. The properties below return copies, so calling Update through DPad or
		/// Buttons would change only the copy.
		/// </summary>
		private GamePadDPad mDPad;
		private GamePadButtons mButtons;

		// obV data Ƃɑ̕Ԃ
		public void Update(Sce.PlayStation.Core.Input.GamePadData data)
		{
			// Both structs read the same GamePadData. Each one clears its own mask first, so a
			// button released since the last reading reads Released.
			mDPad.Update( data );
			mButtons.Update( data );
		}

		public GamePadDPad DPad
		{
			get
			{
				return mDPad;
			}
		}

		public GamePadButtons Buttons
		{
			get
			{
				return mButtons;
			}
		}

		public GamePadThumbSticks ThumbSticks
		{
			get
			{
				return default(GamePadThumbSticks);
			}
		}

		public GamePadTriggers Triggers
		{
			get 
			{
				return default(GamePadTriggers);
			}
		}

		public Boolean IsConnected 
		{
			get
			{
				return false;
			}
		}
	}

	//--------------------------------------------------------------------------------------------------
	//! GamePadThumbSticks
	//--------------------------------------------------------------------------------------------------
	public struct GamePadThumbSticks
	{
		public Sce.PlayStation.Core.Vector2 Left
		{
			get
			{
				return Sce.PlayStation.Core.Vector2.Zero;
			}
		}

		public Sce.PlayStation.Core.Vector2 Right
		{
			get
			{
				return Sce.PlayStation.Core.Vector2.Zero;
			}
		}
	};

	//--------------------------------------------------------------------------------------------------
	//! GamePadTriggers
	//--------------------------------------------------------------------------------------------------
	public struct GamePadTriggers
	{
		/// <summary>
		/// Both triggers return 0 whatever the input.
		/// </summary>
		public float Left
		{
			get 
			{
				return 0;
			}
		}

		public float Right
		{
			get 
			{
				return 0;
			}
		}
	}

	//--------------------------------------------------------------------------------------------------
	//! GamePadDPad
	//--------------------------------------------------------------------------------------------------
	public struct GamePadDPad
	{
		/// <summary>
		/// One bit per direction in mKey. For example, holding Up and Left gives 0b0101 = 5.
		/// </summary>
		public enum KEYS : uint
		{
			UP =	( 1 << 0 ),
			DOWN =	( 1 << 1 ),
			LEFT =	( 1 << 2 ),
			RIGHT =	( 1 << 3 ),
		};
		private uint mKey;

		public void Update(Sce.PlayStation.Core.Input.GamePadData data)
		{
			// Clearing first makes the mask show only this reading, with nothing left from earlier
			// ones.
			mKey = 0;
			if((data.Buttons & Sce.PlayStation.Core.Input.GamePadButtons.Up) != 0)
				mKey |= (uint)KEYS.UP;
			if ((data.Buttons & Sce.PlayStation.Core.Input.GamePadButtons.Down) != 0)
				mKey |= (uint)KEYS.DOWN;
			if ((data.Buttons & Sce.PlayStation.Core.Input.GamePadButtons.Left) != 0)
				mKey |= (uint)KEYS.LEFT;
			if ((data.Buttons & Sce.PlayStation.Core.Input.GamePadButtons.Right) != 0)
				mKey |= (uint)KEYS.RIGHT;

		}

		public ButtonState Up
		{
			get
			{
				// A set bit means the direction is held. With mKey = 5, Up reads Pressed and Down
				// reads Released.
				return (( mKey & (uint)KEYS.UP ) == 0) ? ButtonState.Released : ButtonState.Pressed;
			}
		}

		public ButtonState Down
		{
			get
			{
				return (( mKey & (uint)KEYS.DOWN ) == 0) ? ButtonState.Released : ButtonState.Pressed;
			}
		}

		public ButtonState Left
		{
			get
			{
				return (( mKey & (uint)KEYS.LEFT ) == 0) ? ButtonState.Released : ButtonState.Pressed;
			}
		}

		public ButtonState Right
		{
			get
			{
				return (( mKey & (uint)KEYS.RIGHT ) == 0) ? ButtonState.Released : ButtonState.Pressed;
			}
		}
	}

	//--------------------------------------------------------------------------------------------------
	//! GamePadButtons
	//--------------------------------------------------------------------------------------------------
	public struct GamePadButtons
	{
		/// <summary>
		/// XNA-named bits that Update fills from the Sce face and shoulder buttons.
		/// </summary>
		public enum KEYS : uint
		{
			A = ( 1 << 0 ),
			B = ( 1 << 1 ),
			X = ( 1 << 2 ),
			Y = ( 1 << 3 ),
			L = ( 1 << 4 ),
			R = ( 1 << 5 ),
		};
		private uint mKey;

		public void Update(Sce.PlayStation.Core.Input.GamePadData data)
		{
			mKey = 0;

			// L and R are stored in mKey as bits 4 and 5.
			if((data.Buttons & Sce.PlayStation.Core.Input.GamePadButtons.L) != 0)
				mKey |= (uint)KEYS.L;
			if ((data.Buttons & Sce.PlayStation.Core.Input.GamePadButtons.R) != 0)
				mKey |= (uint)KEYS.R;
			// The face buttons map by position: Cross to A, Circle to B, Triangle to Y, Square to
			// X.
			if ((data.Buttons & Sce.PlayStation.Core.Input.GamePadButtons.Cross) != 0)
				mKey |= (uint)KEYS.A;
			if ((data.Buttons & Sce.PlayStation.Core.Input.GamePadButtons.Circle) != 0)
				mKey |= (uint)KEYS.B;
			if ((data.Buttons & Sce.PlayStation.Core.Input.GamePadButtons.Triangle) != 0)
				mKey |= (uint)KEYS.Y;
			if ((data.Buttons & Sce.PlayStation.Core.Input.GamePadButtons.Square) != 0)
				mKey |= (uint)KEYS.X;
		}


		public ButtonState A
		{
			get 
			{
				return (( mKey & (uint)KEYS.A ) == 0) ? ButtonState.Released : ButtonState.Pressed;
			}
		}

		public ButtonState B
		{
			get 
			{
				return (( mKey & (uint)KEYS.B ) == 0) ? ButtonState.Released : ButtonState.Pressed;
			}
		}

		public ButtonState X
		{
			get 
			{
				return (( mKey & (uint)KEYS.X ) == 0) ? ButtonState.Released : ButtonState.Pressed;
			}
		}

		public ButtonState Y
		{
			get 
			{
				return (( mKey & (uint)KEYS.Y ) == 0) ? ButtonState.Released : ButtonState.Pressed;
			}
		}

		/// <summary>
		/// Returns Released whatever the input. The same holds for every property from here to the
		/// end of the struct.
		/// </summary>
		public ButtonState Back
		{
			get 
			{
				return ButtonState.Released;
			}
		}

		public ButtonState BigButton
		{
			get 
			{
				return ButtonState.Released;
			}
		}

		public ButtonState LeftShoulder
		{
			get 
			{
				return ButtonState.Released;
			}
		}

		public ButtonState LeftStick
		{
			get 
			{
				return ButtonState.Released;
			}
		}

		public ButtonState RightShoulder
		{
			get 
			{
				return ButtonState.Released;
			}
		}

		public ButtonState RightStick
		{
			get 
			{
				return ButtonState.Released;
			}
		}

		public ButtonState Start
		{
			get 
			{
				return ButtonState.Released;
			}
		}
	}
}
