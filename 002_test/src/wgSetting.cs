/*
 * Keeps every setting in a static XVal<int> array indexed by OPTION, and loads and saves them as
 * option.dat. Load overwrites values from storage, then calls Update. Update clamps the named
 * options and pushes volumes and vibration out to the sound and input code. Set stores a value
 * unchecked; it is clamped and applied only at the next Update.
 */
using System.IO;

class wgSetting {
	private static bool sIsInit = false;
	public static bool IsInit { get { return sIsInit; } set { sIsInit = value; } }

	public enum OPTION {
		VIBRATION = 0,
		SCREEN_SIZE,			//!< @brief 画面サイズ
		VOLUME_BGM,				//!< @brief BGM音量
		VOLUME_SE,				//!< @brief SE音量
		WALL_BRIGHT,			//!< @brief 壁紙の明るさ
		HIGH_RESOLUTION,
		Reserved2,
		Reserved3,
		Reserved4,
		Reserved5,
		MAX,
	}

	/// <summary>
	/// Entries must follow OPTION order, and there must be OPTION.MAX of them, because Load, Save
	/// and the option screen loop over that many.
	/// </summary>
	public static XVal<int>[] sOption = new XVal<int>[] {
		new XVal<int>( 0 ),		//<! @brief OPTION.VIBRATION		: 振動。0:off 1:on
		new XVal<int>( 100 ),		//<! @brief OPTION.SCREEN_SIZE		: 画面サイズ
		new XVal<int>( 70 ),		//<! @brief OPTION.VOLUME_BGM		: BGM音量
		new XVal<int>( 40 ),		//<! @brief OPTION.VOLUME_SE			: SE音量
		new XVal<int>( 100 ),		//<! @brief OPTION.WALL_BRIGHT		: 壁紙の明るさ
		new XVal<int>( 1 ),
		new XVal<int>( 0 ),
		new XVal<int>( 0 ),
		new XVal<int>( 0 ),
		new XVal<int>( 0 ),
	};

	private static void Clamp( XVal<int> n, int min, int max ) {
		if( n.Val < min ) {
			n.Val = min;
		}
		if( n.Val > max ) {
			n.Val = max;
		}
	}

	/**
	 * @brief 現在の設定値に合わせてデータを更新        
	 */
	public static void Update() {
		//!< 設定値を有効範囲内に制限
		Clamp( sOption[ (int)OPTION.VIBRATION ], 0, 1 );

		Clamp( sOption[ (int)OPTION.SCREEN_SIZE ], 100, 150 );

		Clamp( sOption[ (int)OPTION.VOLUME_BGM ], 0, 100 );
		Clamp( sOption[ (int)OPTION.VOLUME_SE ], 0, 100 );
		Clamp( sOption[ (int)OPTION.WALL_BRIGHT ], 0, 100 );

		Clamp( sOption[ (int)OPTION.HIGH_RESOLUTION ], 0, 1 );

		//!< 各種設定を反映
		MPVorbis.BaseVolume = sOption[ (int)OPTION.VOLUME_BGM ].Val / 100f;
		SoundManager.SetBaseVolume( sOption[ (int)OPTION.VOLUME_SE ].Val / 100f );
		// Vibration is switched the same way for controllers 0 to 3.
		for( int i = 0; i < 4; i++ ) {
			if( sOption[ (int)OPTION.VIBRATION ].Val != 0 ) {
				XInputMan.EnableVibrationAt( i );
			} else {
				XInputMan.DisableVibrationAt( i );
			}
		}
	}

	public static int Get( OPTION n ) {
		return sOption[ (int)n ].Val;
	}
	public static void Set( OPTION n, int val ) {
		sOption[ (int)n ].Val = val;
	}

	public static XVal<int> ParamAt( OPTION n ) {
		return sOption[ (int)n ];
	}


	private static void SetDefault() {
		for( int i = 0; i < (int)OPTION.MAX; i++ ) {
			sOption[ i ].Val = 0;
		}

		sOption[ (int)OPTION.SCREEN_SIZE ].Val = 100;

		sOption[ (int)OPTION.VOLUME_BGM ].Val = 70;
		sOption[ (int)OPTION.VOLUME_SE ].Val = 40;
		sOption[ (int)OPTION.WALL_BRIGHT ].Val = 100;

	}

	static int[] sTempLoadBuffer = null;
	static bool sLoadToTemp = false;

	public static void Load() {
		sTempLoadBuffer = null;

		if( XStorage.Available ) {
			// The file holds OPTION.MAX 32-bit integers in enum order, as Save writes them. A
			// shorter file makes ReadInt32 throw after the earlier entries have already been
			// replaced.
			byte[] datArr = XStorage.Load( "option.dat" );
			if( datArr != null ) {
				using( MemoryStream s = new MemoryStream( datArr ) ) {
					using( BinaryReader r = new BinaryReader( s ) ) {
						for( int i = 0; i < (int)OPTION.MAX; i++ ) {
							sOption[ i ].Val = r.ReadInt32();
						}
					}
				}
			}
		}
		// With no storage or no file, the current values stay, and Update still runs.
		IsInit = true;
		Update();
	}

	//<! 一時領域から設定に反映
	public static bool TempBufferToSetting() {
		if( sTempLoadBuffer != null ) {
			for( int i = 0; i < (int)OPTION.MAX; i++ ) {
				sOption[ i ].Val = sTempLoadBuffer[ i ];
			}
			// Clearing the buffer makes any later call return false until it is filled again.
			sTempLoadBuffer = null;
			return true;
		}

		return false;
	}

	public static void Save() {
		if( XStorage.Available ) {
			using( MemoryStream stream = new MemoryStream() ) {
				using( BinaryWriter w = new BinaryWriter( stream ) ) {
					for( int i = 0; i < (int)OPTION.MAX; i++ ) {
						w.Write( sOption[ i ].Val );
					}
				}
				// The writer was disposed first, so its data is flushed, and MemoryStream.ToArray
				// still returns the bytes after Close.
				stream.Close();

				XStorage.Save( "option.dat", stream.ToArray() );
			}


		}
	}


}
