/*
 * Assembles the scene in dependency order: the managers object with the action queue, conductor
 * and music manager first, then the object pool with its callout prefab, the game, the board with
 * its effects, and last the scoreboard screens and online menu. The returned Scene keeps the
 * components the host reaches into later. BuildMusic fills the music manager while its object is
 * still inactive. The small helpers make prefabs and child objects, each carrying a TextMesh or a
 * button tied back to its menu.
 */
using UnityEngine;

/// <summary>
/// The host's part that the engine's editor would hold: the scene's objects and the prefabs, with
/// their inspector values. Built in the order the engine's loading gives: objects whose Awake reads
/// inspector values are filled while inactive, then activated.
/// </summary>
public class Scene
{
	public Managers managers;
	public MusicManager music;
	public Game game;
	public Scores scores;
	public Board board;
	public ScoreboardController scoreboard;
	public GameObject highScoresScreen;
	public ScoreboardOnline online;

	public static Scene Build()
	{
		Engine.Reset();
		Scene scene = new Scene();

		GameObject managers = new GameObject("Managers");
		// Inactive until BuildMusic has set the music manager's prefabs and lists, so no component
		// on this object wakes before those values are in place.
		managers.SetActive(false);
		scene.managers = managers.AddComponent<Managers>();
		// Managers.Actions looks the ActionManager up on the Managers object, so the two must
		// share this object.
		managers.AddComponent<ActionManager>();
		// Performer.Awake finds the Conductor and MusicManager through Managers.instance, so both
		// go on this object too.
		managers.AddComponent<Conductor>();
		scene.music = managers.AddComponent<MusicManager>();
		BuildMusic(scene.music);
		managers.SetActive(true);

		// The pool matches prefabs by name against the "ScoreCallout" that Game.EventPlayCallout
		// asks for.
		GameObject callout = Engine.Prefab("ScoreCallout");
		callout.AddComponent<TextMesh>();
		callout.AddComponent<ScoreCallout>();
		GameObject pool = new GameObject("ObjectPool");
		pool.SetActive(false);
		pool.AddComponent<ObjectPool>().prefabs = new GameObject[] { callout };
		pool.SetActive(true);

		// Left active: Game's Awake only records the instance, and its Start, which reads these
		// values and queues the level, runs later, before the first frame's Update.
		GameObject game = new GameObject("Game");
		scene.game = game.AddComponent<Game>();
		scene.scores = game.AddComponent<Scores>();
		scene.game.mode = GameMode.CAMPAIGN;
		scene.game.currentLevelId = 1;
		// The hex (2, 0) lies within the default radius of 3, so the level's playable area has a
		// hole.
		scene.game.holes = new Hex[] { new Hex(2, 0) };

		GameObject board = new GameObject("Board");
		// Board and its helpers stay asleep until the particle prefab and start flash are
		// assigned.
		board.SetActive(false);
		scene.board = board.AddComponent<Board>();
		board.AddComponent<BoardBounds>();
		board.AddComponent<BoardLogic>();
		board.AddComponent<BoardInterface>();
		board.AddComponent<BoardConflictProcessor>();
		board.AddComponent<BloomEffect>();
		board.AddComponent<ExplodeEffect>();
		scene.board.NormalParticlePrefab = Engine.Prefab("NormalParticles");
		scene.board.startFlash = new GameObject("StartFlash");
		scene.board.startFlash.AddComponent<TextMesh>();
		scene.board.startFlash.AddComponent<StartFlash>();
		board.SetActive(true);

		BuildScoreboards(scene);
		return scene;
	}

	static void BuildMusic(MusicManager music)
	{
		GameObject box = Engine.Prefab("MusicBox");
		box.AddComponent<AudioSource>();
		box.AddComponent<AudioLowPassFilter>();
		box.AddComponent<Metronome>();
		box.AddComponent<MusicBox>();
		music.MusicBoxPrefab = box;
		// The song below sets patterns only for "bass" and "violin", so the triad performer is
		// given none.
		music.BassistPrefab = Performer("Bassist", typeof(Performer), "bass");
		music.ViolinistPrefab = Performer("Violinist", typeof(Violinist), "violin");
		music.TriadPrefab = Performer("Triad", typeof(Performer), "triad");

		Chord[] verse = { Chord("A#", "D", "F", "G#"), Chord("D#", "G", "A#", "C#") };
		Chord[] chorus = { Chord("F", "A", "C", "D#"), Chord("A#", "D", "F", "G#") };
		Song song = new Song();
		song.chordProgression = new ChordProgression { verse = verse, chorus = chorus };
		// Each rank is a value that Performer.PatternAdvanced can pass to Rhythm.GetBeat, through
		// musicManager.measureToRank, to pick a line.
		song.patterns["bass"] = Pattern(new RhythmBeat { rank = 1, line = "0q,-q,0q,-q" }, new RhythmBeat { rank = 2, line = "0e,2e,-q,0e,2e,-q" });
		song.patterns["violin"] = Pattern(new RhythmBeat { rank = 1, line = "-h,0h" }, new RhythmBeat { rank = 4, line = "0e,1e,2e,3e,4e,3e,2e,1e" });
		GameObject songs = Engine.Prefab("Songs");
		songs.AddComponent<Songs>().songs = new Song[] { song };
		music.SongsPrefab = songs;

		music.drumList = new string[] { "Samples/Drums/loop1", "Samples/Drums/loop2" };
		music.moods = new Mood[] {
			new Mood { bpm = 120, ambience = "wood", volume = 0.8f, elements = new MoodElement[] {
				new MoodElement { sound = "chime", isFolder = true, metre = 8, probability = 1 },
				new MoodElement { sound = "click", metre = 4, offset = 2, probability = 0.5f } } },
			new Mood { bpm = 100, ambience = "rain", elements = new MoodElement[] {
				new MoodElement { sound = "bell", metre = 16, probability = 1 } } } };
	}

	/// <summary>
	/// Adds the synthesizer before the performer, so it is already there when Performer.Awake looks
	/// it up. The samples folder follows the prefab name, such as "Samples/Bassist/". The type must
	/// derive from Performer, or the cast throws.
	/// </summary>
	static GameObject Performer(string prefabName, System.Type type, string name)
	{
		GameObject go = Engine.Prefab(prefabName);
		go.AddComponent<Synthesizer>().samples = "Samples/" + prefabName + "/";
		((Performer)go.AddComponent(type)).name = name;
		return go;
	}

	static Chord Chord(params string[] notes) { return new Chord { notes = notes }; }

	static Pattern Pattern(params RhythmBeat[] beats) { return new Pattern { rhythm = new Rhythm { beats = beats } }; }

	static void BuildScoreboards(Scene scene)
	{
		GameObject controller = new GameObject("Scoreboard");
		scene.scoreboard = controller.AddComponent<ScoreboardController>();

		GameObject screen = new GameObject("HighScores");
		// Inactive, and still so when Build returns; the host activates it only after submitting
		// its scores.
		screen.SetActive(false);
		ScoreboardHighScores highScores = screen.AddComponent<ScoreboardHighScores>();
		highScores.campaignHeaderPrefab = Header();
		highScores.arcadeHeaderPrefab = Header();
		highScores.campaignEntryPrefab = Entry(false);
		highScores.arcadeEntryPrefab = Entry(true);
		highScores.scrollerGameObject = new GameObject("Scroller");
		highScores.scrollerGameObject.AddComponent<Scroller>();
		scene.highScoresScreen = screen;

		GameObject menu = new GameObject("Online");
		// Kept asleep until both buttons and the arrow are set on the menu.
		menu.SetActive(false);
		scene.online = menu.AddComponent<ScoreboardOnline>();
		scene.online.openFeintButton = Button(scene.online, GameNetwork.OPENFEINT);
		scene.online.gameCenterButton = Button(scene.online, GameNetwork.GAMECENTER);
		scene.online.arrow = new GameObject("Arrow").transform;
		scene.online.arrow.parent = menu.transform;
		menu.SetActive(true);

		new GameObject("ScoreboardTest").AddComponent<ScoreboardTest>();
	}

	static GameObject Header()
	{
		GameObject header = Engine.Prefab("Header");
		header.AddComponent<ScoreboardHeader>().title = Text(header, "Title");
		return header;
	}

	/// <summary>
	/// Only the arcade row gets a Time text, matching the extra time that ArcadeHighScore keeps.
	/// </summary>
	static GameObject Entry(bool arcade)
	{
		GameObject row = Engine.Prefab("Entry");
		ScoreboardHighScoreEntry entry = row.AddComponent<ScoreboardHighScoreEntry>();
		entry.placement = Text(row, "Placement");
		entry.level = Text(row, "Level");
		entry.score = Text(row, "Score");
		if (arcade) entry.time = Text(row, "Time");
		return row;
	}

	/// <summary>
	/// Makes a named child holding a TextMesh and returns the TextMesh, so the caller can store it
	/// in a field.
	/// </summary>
	static TextMesh Text(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<TextMesh>();
	}

	/// <summary>
	/// The button sits under the menu and keeps a reference back to it. For GAMECENTER, its object
	/// is named "GAMECENTERButton" and its textures "GAMECENTER on" and "GAMECENTER off".
	/// </summary>
	static ScoreboardOnlineButton Button(ScoreboardOnline menu, GameNetwork network)
	{
		GameObject go = new GameObject(network + "Button");
		go.transform.parent = menu.transform;
		go.AddComponent<Renderer>();
		ScoreboardOnlineButton button = go.AddComponent<ScoreboardOnlineButton>();
		button.gameNetwork = network;
		button.menu = menu;
		button.enabledTexture = new Texture { name = network + " on" };
		button.disabledTexture = new Texture { name = network + " off" };
		return button;
	}
}
