/// <summary>
/// Registers a MonoTimeable with the Metronome on its behalf: hands both calls on to it.
/// </summary>
[System.Serializable]
public class MMTimeable : Timeable
{
	MonoTimeable _owner;

	public MMTimeable(MonoTimeable owner)
	{
		_owner = owner;
	}

	public virtual void Beat(int delta)
	{
		_owner.Beat(delta);
	}

	public virtual void DownBeat()
	{
		_owner.DownBeat();
	}
}
