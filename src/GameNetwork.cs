/// <summary>
/// The two online score services a scoreboard button can stand for.
/// </summary>
[System.Serializable]
public enum GameNetwork
{
	OPENFEINT,
	GAMECENTER
}
