
/// <summary>
/// Firing pattern controller: wgeStart picks a pattern and an initial delay, then each wgeProcess
/// call advances that pattern one step from the caller's position and aim angle, spawning WGEShot
/// bullets and WGEMuzzle flashes. mPhase, mCt and mNum are shared by whichever pattern is active,
/// so wgeStart resets them when switching. wgeEnd returns to the NOP type, under which wgeProcess
/// does nothing. Most patterns loop between a firing phase and a wait phase.
/// </summary>
internal class WGEShooter {

	public enum WG_ESHOOTER_TYPE {
		WG_ESHOOTER_TYPE_NOP = 0,
		WG_ESHOOTER_TYPE_H0,
		WG_ESHOOTER_TYPE_H1,
		WG_ESHOOTER_TYPE_H2,
		WG_ESHOOTER_TYPE_M0,
		WG_ESHOOTER_TYPE_M1,
		WG_ESHOOTER_TYPE_NUM,
	};


	protected int	mType;
	protected int	mPhase;
	protected int	mCt;
	protected int	mNum;
	protected int	mMax;

	public WGEShooter() {
		mType = (int)WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_NOP;
		mPhase = 0;
		mCt = 0;
		mNum = 0;
		// Shot count scales with depth, read once at construction: depth 100 gives 1 + 3 = 4.
		mMax = 1 + WorkAccessor.Work().wgwGetDepth() / 32;
	}

	~WGEShooter() {
	}

	//! 射撃のスタート位置と方向を指定して射撃
	public void	wgeProcess( ref ECvec inP, float inR) {
		switch( (WG_ESHOOTER_TYPE)mType ) {
		case WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_H0:
			ProcessTypeH0( ref inP, inR );
			break;
		case WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_H1:
			ProcessTypeH1( inP );
			break;
		case WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_H2:
			ProcessTypeH2( inP, inR );
			break;
		case WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_M0:
			ProcessTypeM0( ref inP );
			break;
		case WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_M1:
			ProcessTypeM1( ref inP );
			break;
		}
	}

	//! 射撃開始
	public void	wgeStart( int inType, int inDelay) {
		mType = inType;
		mPhase = 0;
		mCt = inDelay;
		mNum = 0;
	}

	//! 射撃終了
	public void	wgeEnd( ) {
		mType = (int)WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_NOP;
	}

	private void	ProcessTypeH0( ref ECvec inP, float inR ) {
		switch( mPhase ) {
		// Fires at once, ignoring any start delay: min(mMax, 8) needles along inR at speeds 1,
		// 1.25, 1.5 and so on, then waits 180 calls.
		case 0:
			int				num = mMax;
			int				i;
			if( num > 8 ) {
				num = 8;	//! 以上はおかしな状況になる可能があるので上限をクリップする
			}
			for( i = 0; i < num; i++ ) {
				new WGEShot( (int)WGEShot.WG_ESHOT_TYPE.WG_ESHOT_TYPE_HARI, ref inP,
					inR, 1f + i * 0.25f );
			}
			new WGEMuzzle( inP );
			mCt = 3 * 60;
			mPhase++;
			break;
		case 1:
			if( ( --mCt ) <= 0 ) {
				mCt = 0;
				mPhase = 0;
			}
			break;
		}
	}

	private void	ProcessTypeH1( ECvec inP ) {
		ECvec			dst;
		float			d;
		switch( mPhase ) {
		case 0:
			if( ( --mCt ) <= 0 ) {
				dst = WorkAccessor.Work().wgwPlayerP - inP;
				// Angle toward the player, in the same convention as WGEShot's velocity (-sin,
				// cos).
				d = VectorMath2.ATan(-dst.x, dst.y);
				new WGEShot( (int)WGEShot.WG_ESHOT_TYPE.WG_ESHOT_TYPE_HARI, ref inP,
					d, 3f );
				new WGEMuzzle( inP );
				mCt = 16;
				mNum++;
				// After mMax aimed shots 16 calls apart, it rests 160 calls and then starts a new
				// burst.
				if( mNum >= mMax ) {
					mCt = 10 * 16;
					mPhase++;
				}
			}
			break;
		case 1:
			if( ( --mCt ) <= 0 ) {
				mCt = 0;
				mNum = 0;
				mPhase = 0;
			}
			break;
		}
	}

	private void	ProcessTypeH2( ECvec inP, float inR ) {
		switch( mPhase ) {
		case 0:
			new WGEShot( (int)WGEShot.WG_ESHOT_TYPE.WG_ESHOT_TYPE_HARI, ref inP,
				inR, 3f );
			new WGEMuzzle( inP );
			mCt = 2 * 60;
			mPhase++;
			break;
		case 1:
			if( ( --mCt ) <= 0 ) {
				mCt = 0;
				mPhase = 0;
			}
			break;
		}
	}

	private void	ProcessTypeM0( ref ECvec inP ) {
		int				num;
		float			advD, d;
		switch( mPhase ) {
		case 0:
			if( ( --mCt ) <= 0 ) {
				// Ring size is 2*mMax + 3, capped at 48. For example, mMax 4 gives 11 round shots
				// spaced evenly from a random start angle; wgeEnd makes this a one-time burst.
				num = mMax * 2 + 3;
				num = num > 48 ? 48 : num;
				d = VectorMath2.RandomFS( VectorMath2.kPI );
				advD = VectorMath2.k360D / num;
				for( int i = 0; i < num; i++ ) {
					new WGEShot( (int)WGEShot.WG_ESHOT_TYPE.WG_ESHOT_TYPE_MARU,
						ref inP, d, 1.5f );
					d += advD;
				}
				new WGEMuzzle( inP );
				wgeEnd( );
			}
			break;
		}

	}

	private void	ProcessTypeM1( ref ECvec inP ) {
		ECvec			tP, shootP;
		float			d, advD, advS, hrad;
		int				shootCount, numPerStep, addStep, i;
		switch( mPhase ) {
		case 0:
			if( ( --mCt ) <= 0 ) {
				tP = WorkAccessor.Work().wgwPlayerP - inP;
				d = VectorMath2.ATan( -tP.x, tP.y );
				
				// Total shots are 4*mMax + 4, spread over rings of 4, 10, 16 and so on, at radius
				// 24, 48, 72. With mMax 1, the 8 shots fill a ring of 4 and then 4 slots of the
				// second ring. Every shot flies at the same player-aimed angle d.
				shootCount = mMax * 4 + 4;
				advS = 1f;
				numPerStep = 4;
				while( shootCount > 0 ) {
					addStep = shootCount > numPerStep ? numPerStep : shootCount;
					hrad = VectorMath2.RandomFS( VectorMath2.kPI );
					advD = VectorMath2.k360D / addStep;
					for( i = 0; i < addStep; i++ ) {
						VectorMath2.VectorLoad( out tP, -VectorMath2.Sin( hrad ), VectorMath2.Cos( hrad ), 0f );
						shootP = inP + tP * 24f * advS;
						new WGEShot( (int)WGEShot.WG_ESHOT_TYPE.WG_ESHOT_TYPE_MARU,
							ref shootP, d, 1.5f );
						new WGEMuzzle( shootP );
						hrad += advD;
					}
					advS++;
					shootCount -= numPerStep;
					numPerStep = numPerStep + 6;
				}
				mCt = 4 * 60;
				mPhase++;
			}
			break;
		case 1:
			if( ( --mCt ) <= 0 ) {
				mCt = 0;
				mPhase = 0;
			}
			break;
		}
	}


}
