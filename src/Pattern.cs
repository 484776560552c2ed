/// <summary>
/// Holds one rhythm; a song keys its patterns by performer name.
/// </summary>
[System.Serializable]
public class Pattern
{
	public Rhythm rhythm;
}
