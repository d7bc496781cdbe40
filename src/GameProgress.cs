/// <summary>
/// The player's progress: the voice language chosen for the recordings ("none" until one is
/// chosen) and the cherries of the level just won.
/// </summary>
[System.Serializable]
public class GameProgress {

	public string mForcedLanguage = "none";
	public int cherryTemp;
}
