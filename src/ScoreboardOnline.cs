/*
 * Shows which online score network is selected. The matching button gets its enabled texture and
 * the other gets its disabled one. The arrow moves to a fixed local x for that choice, keeping its
 * y and z. This runs on Start and again whenever a network button is touched.
 */
using UnityEngine;

[System.Serializable]
public partial class ScoreboardOnline : MonoBehaviour
{
	public ScoreboardOnlineButton openFeintButton;
	public ScoreboardOnlineButton gameCenterButton;
	public Transform arrow;
	
	public virtual void Start()
	{
		SetGameNetworkButtons();
	}
	
	public virtual void SetGameNetworkButtons()
	{
		if (ScoreboardController.instance.currentGameNetwork == GameNetwork.OPENFEINT) {
			openFeintButton.SetEnabled(true);
			gameCenterButton.SetEnabled(false);
			float arrowXPosition = 1.264164f;
			Vector3 pos= arrow.localPosition;
	        pos.x= arrowXPosition ;
	        arrow.localPosition = pos ;
		} else {
			openFeintButton.SetEnabled(false);
			gameCenterButton.SetEnabled(true);
			float arrowXPosition = 5.513362f;
			Vector3 pos= arrow.localPosition;
	        pos.x= arrowXPosition ;
	        arrow.localPosition = pos ;
		}
	}
}
