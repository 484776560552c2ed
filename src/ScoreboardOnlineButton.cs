/*
 * A network choice button. Touching it makes its network the controller's current one and has the
 * menu refresh both buttons and the arrow.
 */
using UnityEngine;

[System.Serializable]
public partial class ScoreboardOnlineButton : ScrollerButton
{
	public Texture enabledTexture;
	public Texture disabledTexture;
	public GameNetwork gameNetwork;
	
	public ScoreboardOnline menu;
	
	/// <summary>
	/// This only swaps the texture; OnTouch still responds either way.
	/// </summary>
	public virtual void SetEnabled(bool enabled)
	{
		if (enabled) {
			gameObject.renderer.material.mainTexture = enabledTexture;
		} else {
			gameObject.renderer.material.mainTexture = disabledTexture;
		}
	}

	public override void OnTouch()
	{
		ScoreboardController.instance.currentGameNetwork = gameNetwork;
		
		menu.SetGameNetworkButtons();
	}
	
}
