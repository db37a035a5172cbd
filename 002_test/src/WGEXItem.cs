/*
 * Collectible item that bursts out, then moves up by the scroll speed and is collected by touching
 * the player; when the player falls, items home in at speed 12. A shared static count, used by
 * InitDispWork and ebRender, limits drawing to about DISP_MAX items per pass and rotates which
 * ones appear.
 */
using System;


using Microsoft.Xna.Framework.Graphics;

internal class WGEXItem :EcoBehave {

	const int DISP_MAX = 300;
	static int sDispWork = 0;
	static int sTick = 0;

	static int sCount = 0;

	protected ECvec mP;
	protected ECvec mV;
	protected int	mPhase;
	protected int	mCt;
	protected bool	mActive;
	protected Identifiers.SpriteId	mPtn;
	protected int	mACt;
	protected float	mS;

	public static void		InitDispWork() {
		if( sCount != 0 ) {
			// Advances the start offset by 1 + 90000/sCount modulo 300, for example 151 for 600
			// items, so a different subset is drawn each pass.
			sTick = (sTick + 1 + 90000 / sCount) % DISP_MAX;
			sDispWork = sTick;
		} else {
			sDispWork = sTick = 0;
		}
	}


	public WGEXItem( ref ECvec inP, ECvec inV )
		:base( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ITEM )
	{
		mP = inP;
		mV = inV;
		mPhase = 0;
		mCt = 0;
		mActive = false;
		mPtn = Identifiers.SpriteId.WG_SPR_EX_ITEM_00 + VectorMath2.RandD( 0, (int)Identifiers.SpriteId.WG_SPR_EX_ITEM_07 -
			(int)Identifiers.SpriteId.WG_SPR_EX_ITEM_00 + 1 );
		mACt = 0;
		mS = 1f;
		sCount++;
	}
	
	public override void	Delete() {
		--sCount;
		base.Delete();
	}
	
	~WGEXItem() {
	}

	public override bool ebBehave() {
		ECvec			t;
		switch( mPhase ) {
		case 0:
			mP += mV;
			if( ( ++mCt ) >= 8 ) {
				mActive = true;
				mPhase++;
			}
			break;
		case 1:
			mP.y -= WorkAccessor.Work().wgwGetScrollSpeed();
			if( mP.y < -8f ) {
				return false;
			}
			if( WorkAccessor.Work().wgwPlayerFall ) {
				mPhase++;
			}
			break;
		case 2:
			t = WorkAccessor.Work().wgwPlayerP - mP;
			VectorMath2.Normalize( ref t );
			mP += t * 12f;
			break;
		}
		if( mActive ) {
			/* プレイヤーとの接触チェック */
			if( !WorkAccessor.Work().wgwPlayerDead ) {
				t = WorkAccessor.Work().wgwPlayerP - mP;
				// 2304 is 48 squared, so collection happens within 48 units while the player is
				// alive.
				if( ( t.x * t.x + t.y * t.y ) < 2304f ) {
					WorkAccessor.Work().wgwAddEX();
					return false;
				
				}
				
			}
		}
		
		/* ココから描画用の処理 */
		mS = 2.0f + WGWork.SIN360[ mACt ] * 0.25f;
		mACt = ( mACt + 15 ) % 360;
		
		return true;
	}
	
	public override void ebRender() {
		// Each item costs DISP_MAX and each draw refunds sCount: with 600 items, every second one
		// is drawn.
		sDispWork -= DISP_MAX;
		if (sDispWork < 0) {
			sDispWork += sCount;
			wgSprite.Draw((int)mPtn, mP.x, mP.y, mS);
		}
	}

	public static void	wgeSet( ref ECvec inP, int inBaseNum) {
		ECvec			dir, pos, vel;
		float			advD, d, s;
		int				num, addStep, i;

		// Rings of 8, 16, 24 and so on, with items at radius 16*s and outward speed s. For
		// example, depth 48 and base 5 give 10 items: a ring of 8, then 2 items in ring two.
		num = WorkAccessor.Work().wgwGetDepth() / 24;
		if( num < 1 ) {
			num = 1;
		}
		num *= inBaseNum;
		s = 1f;
		int				numPerStep = 8;
		while( num > 0 ) {
			addStep = num > numPerStep ? numPerStep : num;
			d = VectorMath2.RandomFS( VectorMath2.kPI );
			advD = VectorMath2.k360D / addStep;
			for( i = 0; i < addStep; i++ ) {
				VectorMath2.VectorLoad( out dir, -VectorMath2.Sin( d ), VectorMath2.Cos( d ), 0f );
				pos = inP + dir * ( 16f * s );
				VectorMath2.ScalaMult( s, dir, out vel );
				new WGEXItem( ref pos, vel );
				d += advD;
			}
			s++;
			num -= numPerStep;
			numPerStep = numPerStep + 8;
		}
	}
}
