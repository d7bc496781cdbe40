/// <summary>
/// Gives a dialog line in the player's language. The lines are written in English and no other
/// language's table ships, so a line comes back as written.
/// </summary>
[System.Serializable]
public class Translate {

	public virtual string translate (string line) {
		return line;
	}
}
