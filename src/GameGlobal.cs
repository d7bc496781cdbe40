/// <summary>
/// The one game state: the stage and level being played, the dialog translation and the player's
/// progress.
/// </summary>
[System.Serializable]
public class GameGlobal {

	private static GameGlobal mInstance;
	public string mStage = "";
	public int mLevel;
	public string mLevel2 = "";
	public Translate mTranslate = new Translate();
	public GameProgress mGameProgress = new GameProgress();

	public static GameGlobal GetInstance () {
		if (mInstance == null)
			mInstance = new GameGlobal();
		return mInstance;
	}

	/// <summary>
	/// Stage, "_", level, then mLevel2: stage "Meadow", level 1 and "bb" give "Meadow_1bb".
	/// </summary>
	public virtual string CurrentLevel () {
		return mStage + "_" + mLevel + mLevel2;
	}
}
