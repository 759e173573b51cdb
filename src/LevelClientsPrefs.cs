/// <summary>
/// One skin-to-multiplier entry that Unity can serialize; new entries start with an empty skin and
/// multiplier 1.
/// </summary>
[System.Serializable]
public class LevelClientsPrefs
{	
	public string skin = string.Empty;
	public int multiplier = 1;
}
