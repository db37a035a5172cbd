/*
 * Keeps a ranked high-score table of mNum (score, depth) records, ordered from highest score down.
 * The constructor fills it with default entries. Load replaces those entries with the contents of
 * the storage file when one exists, and Save writes them back in the same layout. wgsSet inserts a
 * new score at its rank and pushes lower records down. mUpdate is set on every insert and cleared
 * after a successful load or save.
 */
using System.IO;

/*---------------------------------------------------------
	スコアテーブル
---------------------------------------------------------*/
class WGScoreTable {
	const string SCORE_FILE = "score.dat";
	struct Record {
		public uint score;
		public int depth;
		public Record(uint _score, int _depth) {
			this.score = _score;
			this.depth = _depth;
		}
	};

	protected int mNum;
	Record[] mRec;
	private bool mUpdate;

	/*---------------------------------------------------------
		初期化処理
	---------------------------------------------------------*/
	public WGScoreTable() {
		mNum   = WGDef.WG_SCORE_RECORD_NUM;
		mRec   = new Record[mNum];

		this.InitScore();
	}
	public void InitScore() {
		for (int i = 0; i < mNum; i++) {
			// The defaults fall by 1000 per rank. With mNum of 5 the scores are 5000, 4000, 3000,
			// 2000, 1000 and the depths are 5 down to 1.
			mRec[i].score = (uint)((mNum - i) * 1000);
			mRec[i].depth = mNum - i;
		}
	}
	public void Delete() {
	}
	~WGScoreTable() {
	}

	// Scoreをとりあえずロードしてみる
	// 無かったら新規に生成する
	public void Load() {
		if (XStorage.Available) {
			// Defaults are restored first, so a missing file leaves a default table instead of
			// whatever was there before.
			InitScore();
			byte[] buffer = XStorage.Load(SCORE_FILE);
			if (buffer != null) {
				using (MemoryStream memStream = new MemoryStream(buffer)) {
					using (BinaryReader binReader = new BinaryReader(memStream)) {
						// Each record is 8 bytes: a 4-byte score followed by a 4-byte depth, in
						// the little-endian order BinaryReader uses, read for ranks 0 through
						// mNum-1.
						for (int i = 0; i < mNum; i++) {
							mRec[i].score = binReader.ReadUInt32();
							mRec[i].depth = binReader.ReadInt32();
						}

					}
				}
				mUpdate = false;
			}

		}
	}
	public void Save() {
		using (MemoryStream memStream = new MemoryStream()) {
			using (BinaryWriter binWriter = new BinaryWriter(memStream)) {
				for (int i = 0; i < mNum; i++) {
					binWriter.Write(mRec[i].score);
					binWriter.Write(mRec[i].depth);
				}
			}
			// MemoryStream.ToArray still returns the written bytes after the stream is closed.
			memStream.Close();
			// 忘れた頃にダメになるから、常に上書きで良い
			if (XStorage.Save(SCORE_FILE, memStream.ToArray())) {
				mUpdate = false;
			}
		}
	}

	/*---------------------------------------------------------
		ヒットスコアのセット
	---------------------------------------------------------*/
	public int wgsSet(uint inScore, int inDepth) {
		mUpdate = true;
		// そこまでローリング
		int inRank = 0;
		bool rolling = true;
		// Walks down from rank 0 until it finds the first record whose score the new one equals or
		// beats, so on a tie the new entry goes above the older one. If the table holds 5000 and
		// 4000 and the new score is 4000, inRank becomes 1.
		while (rolling) {
			if (inScore >= mRec[inRank].score) {
				rolling = false;
			}
			else {
				inRank++;
				if (inRank == mNum) {
					// The score is below every entry: nothing is stored, but mUpdate has already
					// been set.
					return -1;
				}
			}
		}
		// 途中をずらす
		for (int r = (mNum - 1); r >= (inRank + 1); r--) {
			mRec[r].score = mRec[r - 1].score;
			mRec[r].depth = mRec[r - 1].depth;
		}
		// セット
		mRec[inRank].score = inScore;
		mRec[inRank].depth = inDepth;
		return inRank;
	}

	/*---------------------------------------------------------
		ヒットスコアの取得
	---------------------------------------------------------*/
	public int wgsNum() {
		return mNum;
	}
	public void wgsGetRecord(int inRank, out uint outScore, out int outDepth) {
		// inRank must be between 0 and wgsNum()-1, or the array access throws.
		outScore = mRec[inRank].score;
		outDepth = mRec[inRank].depth;
	}

	/*---------------------------------------------------------
		現在の最高到達度をカウント
	---------------------------------------------------------*/
	public int GetMaxDepth() {
		// Starts at 0, so the result is never negative even when every stored depth is.
		int maxDepth = 0;
		foreach (var rec in mRec) {
			if (maxDepth < rec.depth) {
				maxDepth = rec.depth;
			}
		}
		return maxDepth;
	}
}
