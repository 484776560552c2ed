/// <summary>
/// Pairs one riff instruction string with how many sixteenths it lasts.
/// </summary>
[System.Serializable]
public class RiffInstruction
{
	public string instruction;
	public float duration; // in sixteenths

	public RiffInstruction(string instruction, float duration)
	{
		this.instruction = instruction;
		this.duration = duration;
	}
}
