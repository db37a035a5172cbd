/*---------------------------------------------------------
	G¶¬
---------------------------------------------------------*/
class WGZakoGen : EcoBehave {
	public enum WG_ZAKO_GEN_TYPE {
		AHIRU,
		AHIRU_2,
		SARU,
		/// <summary>
		/// NUM marks the count of types. It has no case in ebBehave, so a generator of that type
		/// spawns nothing and never ends by itself.
		/// </summary>
		NUM
	};

	protected WG_ZAKO_GEN_TYPE		mType;
	protected int		mLR;
	protected int		mPhase;
	protected int		mCt;
	protected int		mNum;
	protected int		mMax;
	protected bool		mCont;
	/*---------------------------------------------------------
		­Ìú»
	---------------------------------------------------------*/
	public WGZakoGen(WG_ZAKO_GEN_TYPE inType, int inMax) : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_SYSTEM) {
		// Paired with the decrement in Delete so that wgwZakoGenN counts active generators.
		WorkAccessor.Work().wgwZakoGenN++;

		mType = inType;
		// The side is chosen once, so every enemy from this generator enters from the same edge.
		mLR = (VectorMath2.RandomFS() > 0) ? 0 : 1;
		mPhase = 0;
		mCt = 0;
		mNum = 0;
		mMax = inMax;
		mCont = true;
	}
	public override void Delete() {
		WorkAccessor.Work().wgwZakoGenN--;
		base.Delete();
	}
	~WGZakoGen() {
	}
	/*---------------------------------------------------------
		söÔXV
	---------------------------------------------------------*/
	public override bool ebBehave() {
		switch (mType) {
		case WG_ZAKO_GEN_TYPE.AHIRU:
			TypeAhiru();
			break;
		case WG_ZAKO_GEN_TYPE.AHIRU_2:
			TypeAhiru2();
			break;
		case WG_ZAKO_GEN_TYPE.SARU:
			TypeSaru();
			break;
		}

		// Returning false after mMax spawns removes the generator.
		return mCont;
	}
	
	/*---------------------------------------------------------
		`æ
	---------------------------------------------------------*/
	public override void ebRender() {
	}
	public override void ebBehaved() {
	}

	/*---------------------------------------------------------
		êRGö
	---------------------------------------------------------*/
	private void TypeAhiru() {
		switch (mPhase) {
		case 0:
			// mCt starts at 0, so the first enemy appears on the first tick and then one every 32
			// ticks. With mMax 3, spawns happen on ticks 1, 33 and 65, and the generator ends
			// after the third.
			if ((--mCt) <= 0) {
				ECvec P;
				float x;
				// Spawns just outside the 0–640 width at height 416. The enemy then chooses its
				// sweep direction from whether x is above 320.
				if (mLR == 0) x = -16; else x = 640+16;
				VectorMath2.VectorLoad(out P, x, 32+384, 0);
				new WGZakoAhiru(P);

				mCt = 32;
				if ((++mNum) >= mMax) mCont = false;
			}

			break;
		}
	}

	/*---------------------------------------------------------
		êR2
	---------------------------------------------------------*/
	private void TypeAhiru2() {
		switch (mPhase) {
		case 0:
			// Same timing as TypeAhiru: first spawn on the first tick, then every 32 ticks.
			if ((--mCt) <= 0) {
				ECvec P;
				float x;
				if (mLR == 0) x = -16; else x = 640+16;
				VectorMath2.VectorLoad(out P, x, 32+384, 0);
				new WGZakoAhiru2(ref P);

				mCt = 32;
				if ((++mNum) >= mMax) mCont = false;
			}

			break;
		}
	}

	/*---------------------------------------------------------
		T
	---------------------------------------------------------*/
	private void TypeSaru() {
		switch (mPhase) {
		case 0:
			if ((--mCt) <= 0) {
				// x is 320 offset by RandomFS(240). Spawns come every 128 ticks.
				new WGZakoSaru(320 + VectorMath2.RandomFS(240));

				mCt = 128;
				if ((++mNum) >= mMax) mCont = false;
			}

			break;
		}
	}

}
