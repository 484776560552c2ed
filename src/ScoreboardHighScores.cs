/*
 * Builds a scrollable list of local high scores as child objects. Each of the campaign and three
 * arcade modes gets a header plus one row per positive score. Rows are laid out downward along
 * local z, starting at the negated scroller height. Each section returns how far it extended, so
 * the next one starts below it, and the total is written back as the scroller height. Every time
 * the object is enabled, the old rows are destroyed and the list is rebuilt.
 */
using System;
using UnityEngine;

[System.Serializable]
public partial class ScoreboardHighScores : MonoBehaviour
{
	public GameObject campaignHeaderPrefab;
	public GameObject campaignEntryPrefab;
	
	public GameObject arcadeHeaderPrefab;
	public GameObject arcadeEntryPrefab;
	
	public GameObject scrollerGameObject;
	
	public float entryItemVerticalSpacingNumber = 4;
	public float headerItemVerticalSpacingNumber = 6;
	
	public bool debug = false;
	
	private float _height;
	private float _startingHeight;
	
	private Scroller _scroller;
	
	private ScoreboardController _scoreboard;
	//public complete content height for scrolling
	
	public virtual void Awake()
	{
		_scroller = (Scroller)scrollerGameObject.GetComponent(typeof(Scroller));
		// Layout heights run negative going down, while the scroller stores them as positive.
		_startingHeight = _scroller.height * -1;
	}
	
	public virtual void Start()
	{
		_scoreboard = ScoreboardController.instance;
	}
	
	public virtual void OnEnable()
	{
		// OnEnable can run before Start, so the controller is also fetched here.
		if (!_scoreboard) _scoreboard = ScoreboardController.instance;
		ClearLocalHighscores();
		RenderLocalHighscores();		
	}
	
	public virtual void RenderLocalHighscores()
	{
		// Each Display call reads _height as its starting point, so sections must be added one
		// after another in this order.
		_height = _startingHeight;
		
		_height += DisplayLocalCampaignScores(Localization.Do("campaign_local"));
		_height += DisplayLocalArcadeScores(GameMode.ARCADE_SPEED, Localization.Do("speed_local"));
		_height += DisplayLocalArcadeScores(GameMode.ARCADE_AGILITY, Localization.Do("agility_local"));
		_height += DisplayLocalArcadeScores(GameMode.ARCADE_CONFIDENCE, Localization.Do("confidence_local"));
		
		_scroller.height = _height * -1;
	}
	
	public virtual void ClearLocalHighscores()
	{
		foreach (Transform childTransform in transform)
		{
			GameObject go = childTransform.gameObject;
			
			// Unity's Destroy takes effect at the end of the frame, so the old rows still exist
			// while the new ones are created during the same OnEnable.
			Destroy(go);
		}
		_height = _startingHeight;
		
		_scroller.height = _height * -1;
	}
	
	public virtual float DisplayLocalCampaignScores(String title)
	{
		// A mode with no saved scores adds nothing and moves the layout by 0.
		if (_scoreboard.CheckForSavedHighScores(GameMode.CAMPAIGN) == true) {
			ScoreboardInfo board = _scoreboard.scoreboards[GameMode.CAMPAIGN];
			
			float startingHeight = _height;
			float height = startingHeight;

			int index = 1;
			
			// Header
			GameObject goHeader = (GameObject)Instantiate(campaignHeaderPrefab, transform.position, Quaternion.identity);
			
			goHeader.transform.parent = transform;
			Vector3 headerPos = goHeader.transform.localPosition;
			headerPos.z = height;
			goHeader.transform.localPosition = headerPos;
			goHeader.name = "Header_" + GameMode.CAMPAIGN;
			
			ScoreboardHeader header = (ScoreboardHeader)goHeader.GetComponent(typeof(ScoreboardHeader));
			header.title.text = title;
			
			height -= headerItemVerticalSpacingNumber;
			
			foreach (HighScore item in board.highScores)
			{
				// Zero scores are skipped and do not use up a placement number.
				if (item.score > 0) {
					GameObject goEntry = (GameObject)Instantiate(campaignEntryPrefab, transform.position, Quaternion.identity);
					
					goEntry.transform.parent = transform;
					Vector3 entryPos = goEntry.transform.localPosition;
					entryPos.z = height;
					goEntry.transform.localPosition = entryPos;
					
					ScoreboardHighScoreEntry entry = goEntry.GetComponent<ScoreboardHighScoreEntry>();
					entry.placement.text = String.Format("{0:00}", index);
					entry.level.text = String.Format("{0:00}", item.level);
					// The "##,#" format adds group separators, so 12345 shows as "12,345".
					entry.score.text = String.Format("{0:##,#}", item.score);
					height -= entryItemVerticalSpacingNumber;
					
					index++;
				}
			}
			
			// Header spacing is subtracted a second time, which leaves a gap after the section.
			// With header spacing 6, entry spacing 4 and three rows, height ends 18 below the
			// start and -24 is returned.
			return (height - startingHeight - headerItemVerticalSpacingNumber);
		} else {
			return 0;
		}
	}
	
	public virtual float DisplayLocalArcadeScores(GameMode type, String title)
	{
		if (_scoreboard.CheckForSavedHighScores(type) == true) {
			ScoreboardInfo board = _scoreboard.scoreboards[type];
			
			float startingHeight = _height;
			float height = startingHeight;

			int index = 1;
			
			// Header
			GameObject goHeader = (GameObject)Instantiate(arcadeHeaderPrefab, transform.position, Quaternion.identity);
			
			goHeader.transform.parent = transform;
			Vector3 headerPos = goHeader.transform.localPosition;
			headerPos.z = height;
			goHeader.transform.localPosition = headerPos;
			goHeader.name = String.Concat("Header_", type);
			
			ScoreboardHeader header = (ScoreboardHeader)goHeader.GetComponent(typeof(ScoreboardHeader));
			header.title.text = title;			
			height -= headerItemVerticalSpacingNumber;
			
			// Every item on an arcade board must be an ArcadeHighScore, or this cast fails.
			foreach (ArcadeHighScore item in board.highScores)
			{
				if (item.score > 0) {
					GameObject goEntry = (GameObject)Instantiate(arcadeEntryPrefab, transform.position, Quaternion.identity);
					
					goEntry.transform.parent = transform;
					Vector3 entryPos = goEntry.transform.localPosition;
					entryPos.z = height;
					goEntry.transform.localPosition = entryPos;
					
					ScoreboardHighScoreEntry entry = goEntry.GetComponent<ScoreboardHighScoreEntry>();
					entry.placement.text = String.Format("{0:00}", index);
					entry.level.text = String.Format("{0:00}", item.level);
					entry.score.text = String.Format("{0:##,#}", item.score);
					// Time is shown as minutes and seconds with one decimal; for example, 75.5
					// becomes "1:15.5".
					entry.time.text = String.Format("{0}:{1:00.0}", Mathf.Floor(item.time / 60), item.time % 60);
					height -= entryItemVerticalSpacingNumber;
					
					index++;
				}
			}
			
			return (height - startingHeight - headerItemVerticalSpacingNumber);
		} else {
			return 0;
		}
	}
	
	public virtual float height
	{
		get
		{
			return _height;
		}
	}
}
