/*
 * Maps a cell index to an EScellSet. Indices 0 through 144 come from the fixed sCell table, and
 * any larger index gets a cell built on the spot from a 16-column grid of 8-step offsets. CellAt
 * is the lookup path. CellNum reports only the table size, so a loop bounded by CellNum never
 * reaches the generated range. The table length and the 145 boundary in CellAt are separate
 * literals that must stay equal, and the only state is the public static sCell array shared by
 * every caller.
 */
using System;

/* AUTO GENERATE */

internal class WGCellList
{
    
    /// <summary>
    /// Takes an unsigned index, so a negative value cannot arrive; a caller holding an int must
    /// convert first. The result splits at 145. Below it, the entry held in sCell is returned. At
    /// or above it, a new EScellSet is constructed on each call, so two calls with the same large
    /// index give separately built values with equal arguments. No index is rejected: while the
    /// table has at least 145 entries, every UInt32 yields a cell.
    /// </summary>
    public static EScellSet CellAt(UInt32 n)
    {
        // 145 equals the number of entries in sCell as written: index 0 is WG_SPR_ZERO_DUMMY and
        // index 144 is WG_SPR_ARROW_DOWN. If the table grows, entries past 144 are never returned
        // from here. If it shrinks, indices just under 145 throw IndexOutOfRangeException. The
        // literal must therefore change together with the table. Example: n = 144 takes this
        // branch and returns the ARROW_DOWN entry, while n = 145 falls through to the generated
        // cells.
        if( n < 145 ) return sCell[n];
        
        // Rebases the index so the first generated cell is number 0: n = 145 becomes 0 and n = 161
        // becomes 16. Because n is at least 145 on this path, the unsigned subtraction cannot
        // wrap.
        n -=145;
        // Column within a 16-wide grid: masking the low four bits gives n mod 16, a value from 0
        // to 15. Example: rebased n = 25 gives x = 9, and n = 16 gives x = 0, which starts the
        // next row.
        UInt32 x = n&0xf;
        // Row number: integer division by 16 drops the column, so rebased n = 25 gives y = 1 and n
        // = 15 gives y = 0. Rows have no upper limit, so y and the fifth argument built from it
        // keep growing with n.
        UInt32 y = n/16;
        // Every generated cell reuses the sprite id, texture id and 1024 of sCell[0]; in the
        // table, only index 0 and the two PLAYER_FIX entries carry 1024. Generated cells differ
        // only in the fourth and fifth arguments, which step by 8 per column and per row, with the
        // fifth starting at 400. The sixth and seventh arguments are fixed at 8 and the last two
        // at 0. Worked example: n = 170 rebases to 25, so x = 9 and y = 1, giving 72 and 408. n =
        // 145 gives 0 and 400, and n = 160 gives 120 and 400, the last column of row 0.
        return new EScellSet(
        	Identifiers.SpriteId.WG_SPR_ZERO_DUMMY, Identifiers.TextureId.WG_TEX_MAIN, 1024, x*8,y*8+400,8,8,0,0);
    }
    
    /// <summary>
    /// Reports the table length, 145 as the table stands, not the range CellAt accepts, because
    /// CellAt answers every index beyond the table too. A loop from 0 to CellNum() - 1 visits
    /// exactly the stored entries and none of the generated ones.
    /// </summary>
    public static int CellNum( )
    {
        // Reads the array each time, so if code assigns a different array to the public sCell
        // field, this count follows it while the 145 boundary in CellAt does not.
        return sCell.Length;
    }
    
    /// <summary>
    /// Entries are positional: the index passed to CellAt is the position in this list, so
    /// inserting or reordering a line shifts every later index. Each entry takes a sprite id, a
    /// texture id and seven numbers. Left and right variants repeat the same numbers except the
    /// eighth, which is 1 for the player and ZAKO_SARU L entries but 0 for the ZAKO_AHIRU, BG_WALL
    /// and BG_YUGE L entries. The ninth number is 0 everywhere. The field is public, static and not
    /// readonly, so any code can replace the array or its elements.
    /// </summary>
    public static EScellSet[] sCell = new EScellSet[]{
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZERO_DUMMY, Identifiers.TextureId.WG_TEX_MAIN, 1024, 0, 512, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_OPENING_00, Identifiers.TextureId.WG_TEX_OP_HI, 512, 0, 0, 320, 240, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_OPENING_01, Identifiers.TextureId.WG_TEX_OP_HI, 512, 320, 0, 320, 240, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_OPENING_02, Identifiers.TextureId.WG_TEX_OP_HI, 512, 0, 240, 320, 240, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_OPENING_03, Identifiers.TextureId.WG_TEX_OP_HI, 512, 320, 240, 320, 240, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_TITLE_00, Identifiers.TextureId.WG_TEX_TITLE, 512, 0, 0, 320, 240, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_TITLE_01, Identifiers.TextureId.WG_TEX_TITLE, 512, 0, 240, 280, 112, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_FIX_00L, Identifiers.TextureId.WG_TEX_MAIN, 1024, 0, 0, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_FIX_00R, Identifiers.TextureId.WG_TEX_MAIN, 1024, 0, 0, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_FALL_00L, Identifiers.TextureId.WG_TEX_MAIN, 512, 64, 0, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_FALL_01L, Identifiers.TextureId.WG_TEX_MAIN, 512, 128, 0, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_FALL_00R, Identifiers.TextureId.WG_TEX_MAIN, 512, 64, 0, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_FALL_01R, Identifiers.TextureId.WG_TEX_MAIN, 512, 128, 0, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_ATTACK_00L, Identifiers.TextureId.WG_TEX_MAIN, 512, 192, 0, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_ATTACK_00R, Identifiers.TextureId.WG_TEX_MAIN, 512, 192, 0, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_BOUND_00L, Identifiers.TextureId.WG_TEX_MAIN, 512, 256, 0, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_BOUND_00R, Identifiers.TextureId.WG_TEX_MAIN, 512, 256, 0, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_KICK_00L, Identifiers.TextureId.WG_TEX_MAIN, 512, 320, 0, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_KICK_00R, Identifiers.TextureId.WG_TEX_MAIN, 512, 320, 0, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_DAMAGE_00L, Identifiers.TextureId.WG_TEX_MAIN, 512, 384, 0, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_DAMAGE_01L, Identifiers.TextureId.WG_TEX_MAIN, 512, 448, 0, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_DAMAGE_00R, Identifiers.TextureId.WG_TEX_MAIN, 512, 384, 0, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_DAMAGE_01R, Identifiers.TextureId.WG_TEX_MAIN, 512, 448, 0, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_PT_00L, Identifiers.TextureId.WG_TEX_MAIN, 512, 320, 64, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PLAYER_PT_00R, Identifiers.TextureId.WG_TEX_MAIN, 512, 320, 64, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_WATERGUN_00L, Identifiers.TextureId.WG_TEX_MAIN, 512, 256, 64, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_WATERGUN_00R, Identifiers.TextureId.WG_TEX_MAIN, 512, 256, 64, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ANCHOR_FIX_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 0, 64, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ANCHOR_FIX_01, Identifiers.TextureId.WG_TEX_MAIN, 512, 32, 64, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ANCHOR_SHOOT, Identifiers.TextureId.WG_TEX_MAIN, 512, 64, 64, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ANCHOR_RETURN, Identifiers.TextureId.WG_TEX_MAIN, 512, 96, 64, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_CHAIN_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 0, 96, 16, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PSHOT_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 16, 96, 16, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PMUZZLE_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 192, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PMUZZLE_01, Identifiers.TextureId.WG_TEX_MAIN, 512, 224, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PBLAST_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 64, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PBLAST_01, Identifiers.TextureId.WG_TEX_MAIN, 512, 96, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PBLAST_02, Identifiers.TextureId.WG_TEX_MAIN, 512, 128, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PBLAST_03, Identifiers.TextureId.WG_TEX_MAIN, 512, 160, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EMUZZLE_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 480, 64, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EMUZZLE_01, Identifiers.TextureId.WG_TEX_MAIN, 512, 480, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ESHOT_A00, Identifiers.TextureId.WG_TEX_MAIN, 512, 32, 96, 16, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ESHOT_A01, Identifiers.TextureId.WG_TEX_MAIN, 512, 48, 96, 16, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ESHOT_B00, Identifiers.TextureId.WG_TEX_MAIN, 512, 32, 112, 16, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ESHOT_B01, Identifiers.TextureId.WG_TEX_MAIN, 512, 48, 112, 16, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EBLAST_A00, Identifiers.TextureId.WG_TEX_MAIN, 512, 352, 64, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EBLAST_A01, Identifiers.TextureId.WG_TEX_MAIN, 512, 384, 64, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EBLAST_A02, Identifiers.TextureId.WG_TEX_MAIN, 512, 416, 64, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EBLAST_A03, Identifiers.TextureId.WG_TEX_MAIN, 512, 448, 64, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EBLAST_B00, Identifiers.TextureId.WG_TEX_MAIN, 512, 352, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EBLAST_B01, Identifiers.TextureId.WG_TEX_MAIN, 512, 384, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EBLAST_B02, Identifiers.TextureId.WG_TEX_MAIN, 512, 416, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EBLAST_B03, Identifiers.TextureId.WG_TEX_MAIN, 512, 448, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BOMB_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 0, 128, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BOMB_01, Identifiers.TextureId.WG_TEX_MAIN, 512, 64, 128, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BOMB_02, Identifiers.TextureId.WG_TEX_MAIN, 512, 128, 128, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BOMB_03, Identifiers.TextureId.WG_TEX_MAIN, 512, 192, 128, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BOMB_04, Identifiers.TextureId.WG_TEX_MAIN, 512, 256, 128, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BOMB_05, Identifiers.TextureId.WG_TEX_MAIN, 512, 320, 128, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BOMB_06, Identifiers.TextureId.WG_TEX_MAIN, 512, 384, 128, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BOMB_07, Identifiers.TextureId.WG_TEX_MAIN, 512, 448, 128, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_FRAG_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 320, 96, 16, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PIN_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 0, 112, 16, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_PIN_01, Identifiers.TextureId.WG_TEX_MAIN, 512, 16, 112, 16, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 0, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_01, Identifiers.TextureId.WG_TEX_MAIN, 512, 24, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_02, Identifiers.TextureId.WG_TEX_MAIN, 512, 48, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_03, Identifiers.TextureId.WG_TEX_MAIN, 512, 72, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_04, Identifiers.TextureId.WG_TEX_MAIN, 512, 96, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_05, Identifiers.TextureId.WG_TEX_MAIN, 512, 120, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_06, Identifiers.TextureId.WG_TEX_MAIN, 512, 144, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_07, Identifiers.TextureId.WG_TEX_MAIN, 512, 168, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_08, Identifiers.TextureId.WG_TEX_MAIN, 512, 192, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_09, Identifiers.TextureId.WG_TEX_MAIN, 512, 216, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_0A, Identifiers.TextureId.WG_TEX_MAIN, 512, 240, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_0B, Identifiers.TextureId.WG_TEX_MAIN, 512, 264, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_0C, Identifiers.TextureId.WG_TEX_MAIN, 512, 288, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_0D, Identifiers.TextureId.WG_TEX_MAIN, 512, 312, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_0E, Identifiers.TextureId.WG_TEX_MAIN, 512, 336, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_0F, Identifiers.TextureId.WG_TEX_MAIN, 512, 360, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_10, Identifiers.TextureId.WG_TEX_MAIN, 512, 384, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_HAKASE_11, Identifiers.TextureId.WG_TEX_MAIN, 512, 408, 280, 24, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EX_ITEM_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 0, 192, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EX_ITEM_01, Identifiers.TextureId.WG_TEX_MAIN, 512, 24, 192, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EX_ITEM_02, Identifiers.TextureId.WG_TEX_MAIN, 512, 48, 192, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EX_ITEM_03, Identifiers.TextureId.WG_TEX_MAIN, 512, 72, 192, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EX_ITEM_04, Identifiers.TextureId.WG_TEX_MAIN, 512, 96, 192, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EX_ITEM_05, Identifiers.TextureId.WG_TEX_MAIN, 512, 120, 192, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EX_ITEM_06, Identifiers.TextureId.WG_TEX_MAIN, 512, 144, 192, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_EX_ITEM_07, Identifiers.TextureId.WG_TEX_MAIN, 512, 168, 192, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_00L, Identifiers.TextureId.WG_TEX_MAIN, 512, 64, 216, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_00R, Identifiers.TextureId.WG_TEX_MAIN, 512, 64, 216, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_01L, Identifiers.TextureId.WG_TEX_MAIN, 512, 96, 248, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_01R, Identifiers.TextureId.WG_TEX_MAIN, 512, 96, 248, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_02L, Identifiers.TextureId.WG_TEX_MAIN, 512, 96, 216, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_02R, Identifiers.TextureId.WG_TEX_MAIN, 512, 96, 216, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_03L, Identifiers.TextureId.WG_TEX_MAIN, 512, 64, 248, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_03R, Identifiers.TextureId.WG_TEX_MAIN, 512, 64, 248, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_CANNON, Identifiers.TextureId.WG_TEX_MAIN, 512, 8, 224, 48, 48, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_CANNON_WOOD, Identifiers.TextureId.WG_TEX_MAIN, 512, 360, 224, 48, 48, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_SARU_00L, Identifiers.TextureId.WG_TEX_MAIN, 512, 200, 216, 48, 48, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_SARU_00R, Identifiers.TextureId.WG_TEX_MAIN, 512, 200, 216, 48, 48, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_SARU_PROP_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 256, 216, 48, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_SARU_PROP_01, Identifiers.TextureId.WG_TEX_MAIN, 512, 304, 216, 48, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_SARU_PROP_02, Identifiers.TextureId.WG_TEX_MAIN, 512, 256, 232, 48, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_SARU_PROP_03, Identifiers.TextureId.WG_TEX_MAIN, 512, 304, 232, 48, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_SARU_PROP_04, Identifiers.TextureId.WG_TEX_MAIN, 512, 256, 248, 48, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ZAKO_SARU_PROP_05, Identifiers.TextureId.WG_TEX_MAIN, 512, 304, 248, 48, 16, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BOSS_MAN_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 0, 336, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BOSS_BIT_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 72, 344, 48, 48, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BOOK_WATER, Identifiers.TextureId.WG_TEX_MAIN, 512, 432, 280, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_SPLASH_00, Identifiers.TextureId.WG_TEX_MAIN, 512, 0, 312, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_SPLASH_01, Identifiers.TextureId.WG_TEX_MAIN, 512, 24, 312, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_SPLASH_02, Identifiers.TextureId.WG_TEX_MAIN, 512, 48, 312, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_SPLASH_03, Identifiers.TextureId.WG_TEX_MAIN, 512, 72, 312, 24, 24, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_BG, Identifiers.TextureId.WG_TEX_MAIN, 512, 544, 0, 320, 240, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_00L, Identifiers.TextureId.WG_TEX_MAIN, 512, 928, 0, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_01L, Identifiers.TextureId.WG_TEX_MAIN, 512, 928, 64, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_02L, Identifiers.TextureId.WG_TEX_MAIN, 512, 928, 128, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_03L, Identifiers.TextureId.WG_TEX_MAIN, 512, 928, 192, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_00R, Identifiers.TextureId.WG_TEX_MAIN, 512, 928, 0, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_01R, Identifiers.TextureId.WG_TEX_MAIN, 512, 928, 64, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_02R, Identifiers.TextureId.WG_TEX_MAIN, 512, 928, 128, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_03R, Identifiers.TextureId.WG_TEX_MAIN, 512, 928, 192, 64, 64, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_10L, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 0, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_11L, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 32, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_12L, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 64, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_13L, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 96, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_14L, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 128, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_15L, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 160, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_16L, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 192, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_17L, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 224, 32, 32, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_10R, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 0, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_11R, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 32, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_12R, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 64, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_13R, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 96, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_14R, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 128, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_15R, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 160, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_16R, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 192, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_WALL_17R, Identifiers.TextureId.WG_TEX_MAIN, 512, 880, 224, 32, 32, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_YUGE_00L, Identifiers.TextureId.WG_TEX_MAIN, 512, 560, 256, 160, 96, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_BG_YUGE_00R, Identifiers.TextureId.WG_TEX_MAIN, 512, 560, 256, 160, 96, 1, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_WALL_PAPER, Identifiers.TextureId.WG_TEX_WALL, 1280, 0, 0, 1280, 720, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ARROW_UP, Identifiers.TextureId.WG_TEX_MANUAL, 64, 0, 0, 64, 64, 0, 0),
	new EScellSet(Identifiers.SpriteId.WG_SPR_ARROW_DOWN, Identifiers.TextureId.WG_TEX_MANUAL, 64, 0, 64, 64, 64, 0, 0),
	
	};
	
}
