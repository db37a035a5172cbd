/*
 * Holds the shared state of the player's grip. WGPlayer writes the chain point wgPP each frame,
 * pulls against the anchor point wgAP and length wgARad while hanging, branches on the anchor
 * state, and raises wgRelease to let go. It starts idle with zeroed points.
 */
using Sce.PlayStation.Core;

class WGPlayerGrip : EcoScratch {
	public enum WG_PLAYER_GRIP {
		ANCHOR_STATE_NOP	= 0,
		ANCHOR_STATE_SHOOT,
		ANCHOR_STATE_FIX,
		ANCHOR_STATE_RETURN,
		ANCHOR_STATE_EVEN
	};

	protected ECvec	mPP;
	protected bool	mRelease;

	protected ECvec	mAP;
	protected float	mARad;

	protected WG_PLAYER_GRIP mAnchorState;

	public ECvec wgPP {
		get { return mPP; }
		set { mPP = value; }
	}

	public bool wgRelease {
		get { return mRelease; }
		set { mRelease = value; }
	}

	public ECvec wgAP {
		get { return mAP; }
		set { mAP = value; }
	}
	public float wgARad {
		get { return mARad; }
		set { mARad = value; }
	}

	public WG_PLAYER_GRIP wgAnchorState {
		get { return mAnchorState; }
		set { mAnchorState	= value; }
	}

	public WGPlayerGrip() {
		mPP	= VectorMath2.Zero();
		mRelease = false;

		mAP	= VectorMath2.Zero();
		mARad	= 0.0f;

		mAnchorState	= WG_PLAYER_GRIP.ANCHOR_STATE_NOP;
	}
};
