internal class WGHakase : EcoBehave
{
	private const float SPEED_X = 2.0f;
	private const float MARGIN_X = 64.0f;

	protected ECvec Position;
	protected ECvec Velocity;
	protected float BaseY;
	protected float WavePhase;
	protected float TargetX;
	protected int mPhase;

	protected Identifiers.SpriteId Pattern;
	protected int FrameCounter;

	public WGHakase(ECvec inP)
	: base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_B)
	{
		Position = inP;
		Velocity = VectorMath2.Zero();
		BaseY = Position.y;
		WavePhase = 0.0f;
		TargetX = Position.x;
		mPhase = 0;

		Pattern = Identifiers.SpriteId.WG_SPR_HAKASE_00;
		FrameCounter = 0;
	}
	~WGHakase()
	{
	}
	public override bool ebBehave()
	{
		// The sprite frame advances every fifth call and wraps after WG_SPR_HAKASE_80.
		if ( ++FrameCounter > 4 ) {
			Pattern++;
			FrameCounter = 0;
			if ( Pattern > Identifiers.SpriteId.WG_SPR_HAKASE_80 ) Pattern = Identifiers.SpriteId.WG_SPR_HAKASE_00;
		}
		// A kick is consumed once: the flag is cleared here and adds a one-time upward velocity of
		// 8.
		if ( WorkAccessor.Work().wgwHakaseKick ) {
			WorkAccessor.Work().wgwHakaseKick = false;
			Velocity.y = 8.0f;
		}
		// The target sweeps 2 per frame between player x minus 64 and player x plus 64, reversing
		// when it passes either edge.
		if ( mPhase == 0 ) {
			TargetX -= SPEED_X;
			if ( TargetX < WorkAccessor.Work().wgwPlayerP.x - MARGIN_X ) {
				mPhase = 1;
			}
		} else {
			TargetX += SPEED_X;
			if ( TargetX > WorkAccessor.Work().wgwPlayerP.x + MARGIN_X ) {
				mPhase = 0;
			}
		}
		// Horizontal speed is 1/32 of the gap to the moving target, so the helper eases toward it;
		// a gap of 64 gives 2 per frame.
		Velocity.x = (float)(TargetX - Position.x)*0.03125f;
		// Vertical velocity springs toward a line bobbing 4 above and below BaseY, which produces
		// the oscillating drift.
		if ( Position.y > BaseY + VectorMath2.Sin( WavePhase )*4.0f ) {
			Velocity.y += -0.16666667f;
		} else {
			Velocity.y += 0.16666667f;
		}
		WavePhase += 0.125f;
		// Damps velocity by 0.0625 each frame so the spring and the kick die down.
		VectorMath2.VectorSub( ref Velocity, 0.0625f, ref Velocity, ref Velocity );
		VectorMath2.VectorAdd( ref Position, ref Velocity, ref Position );
		WorkAccessor.Work().wgwHakaseP = Position;
		// The helper counts as active only while it stays less than 32 above BaseY.
		if ( Position.y < BaseY + 32.0f ) {
			WorkAccessor.Work().wgwHakaseActive = true;
		} else {
			WorkAccessor.Work().wgwHakaseActive = false;
		}
		return true;
	}
	public override void ebRender()
	{
		SpriteLoader.Set2D( Pattern, Position, 2, Microsoft.Xna.Framework.Graphics.Color.White );
	}
	public override void ebBehaved()
	{
	}
}
