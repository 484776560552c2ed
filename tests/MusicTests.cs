/*
 * Tests the music system mostly through the lines the engine prints when a sample plays. The first
 * test steps the metronome through frames, then follows the mood sounds, the melody, the bass and
 * violin lines, tempo, intensity and stopping. The others each cover one part in isolation: the
 * conductor's chord order and pattern lookup, MoodElement parsing, Riff and Rhythm layout,
 * snapping a note to a chord tone, and a queued delay. Each starts from Host.Build, which resets
 * saved data and seeds the random generator with 1.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;
using Xunit;

public class MusicTests
{
	[Fact]
	public void TheMusicStepsPlaysTheMoodMelodyAndRiffsAndFollowsTheChords()
	{
		Scene scene = Host.Build();
		MusicManager music = scene.music;
		Conductor conductor = (Conductor)scene.managers.GetComponent(typeof(Conductor));
		// Frames 1-40: the start, and the start flash's three melody notes.
		string start = Host.Output(() => Host.Run(40));
		// The music box and its metronome are read only after the start frames have run.
		Metronome metronome = music.musicBox.metronome;
		Assert.Same(music.moods[0], music.currentMood);
		Assert.Equal(120, metronome.bpm);
		Assert.Matches(@"play Samples/Drums/loop\d at volume 1, looped", start);
		Assert.Contains("play Samples/Atmospheric/wood at volume 0.8, looped", start);
		Assert.Equal(0, music.melodyToPlay);

		// The root chord is captured before the melody plays, so each played triad note can be
		// checked against it.
		string[] root = conductor.rootChord;
		music.AddMelody(2);
		string output = Host.Output(() => Host.Run(70));
		// 110 frames of 0.02 s at 15/120 s a step.
		Assert.Equal(18, metronome.longCount);
		MatchCollection notes = Regex.Matches(output, @"play Samples/Triad/(\d+)");
		// AddMelody(2) yields exactly two triad samples. Each sample number mod 12 must name a
		// note of the root chord.
		Assert.Equal(2, notes.Count);
		foreach (Match note in notes)
			Assert.Contains(MidiNumber.NOTES[int.Parse(note.Groups[1].Value) % 12], root);
		// The chime's metre is 8: steps 8 and 16.
		Assert.Equal(2, Regex.Matches(output, "play Samples/Mood/chime/chime_F at volume 0.3").Count);
		// Measure 1 (rank 2): the bass plays arpeggio D F G# A# at 0 and 2, the violin falls back to
		// rank 1 and plays scale note 2 (F4); measure 2's chord D# G A# C# gives the bass C#3.
		Assert.Contains("play Samples/Bassist/50 at volume 1\nplay Samples/Violinist/65", output);
		Assert.Contains("play Samples/Bassist/56", output);
		Assert.Contains("play Samples/Bassist/49", output);
		Assert.Same(conductor.song.chordProgression.verse[1], conductor.currentChord);

		// From the same 0.5 argument, UpdateBPM sets 85 and UpdateBPMTime then sets 135.
		music.UpdateBPM(0.5f);
		Assert.Equal(85, metronome.bpm);
		music.UpdateBPMTime(0.5f);
		Assert.Equal(135, metronome.bpm);
		music.SetIntensity(50);
		// SetIntensity drives both the low-pass cutoff and the intensity of every Performer child
		// of the music box.
		Assert.Equal(7510, music.musicBox.GetComponent<AudioLowPassFilter>().cutoffFrequency);
		foreach (Transform child in music.musicBox.transform)
			if (child.GetComponent<Performer>()) Assert.Equal(50, child.GetComponent<Performer>().intensity);

		music.StopAudio();
		output = Host.Output(() => Host.Run(40));
		Assert.DoesNotMatch("Bassist|Violinist|Triad|Drums", output);
		Assert.False(music.GetComponent<AudioSource>().isPlaying);
		// Unity's overloaded == makes a destroyed object equal null, which Assert.Null would not
		// see.
		Assert.True(music.musicBox == null);
	}

	[Fact]
	public void TheConductorPlaysTheVerseAndChorusTheirRepeatsAndGivesEachPerformerItsPattern()
	{
		Scene scene = Host.Build();
		Host.Run(1);
		Conductor conductor = (Conductor)scene.managers.GetComponent(typeof(Conductor));
		ChordProgression progression = conductor.song.chordProgression;
		conductor.chorusRepeat = 1;
		string chords = "";
		// The chord is read before each NextChord, so the string records 12 chords starting from
		// the current one. With chorusRepeat 1 the verse pair plays four times, the chorus pair
		// once, and then the verse restarts.
		for (int i = 0; i < 12; i++, conductor.NextChord())
			chords += Array.IndexOf(progression.verse, conductor.currentChord) >= 0
				? "v" + Array.IndexOf(progression.verse, conductor.currentChord)
				: "c" + Array.IndexOf(progression.chorus, conductor.currentChord);
		Assert.Equal("v0v1v0v1v0v1v0v1c0c1v0v1", chords);
		Assert.Same(conductor.song.patterns["bass"], conductor.GetPattern("bass"));
		// A name with no pattern in the song gives null.
		Assert.Null(conductor.GetPattern("triad"));
	}

	[Fact]
	public void AMoodElementReadsItsFiveChildElementsAndFailsWithoutOne()
	{
		XmlDocument xml = new XmlDocument();
		xml.LoadXml("<e><sound>rain</sound><isFolder>true</isFolder><metre>6</metre><offset>3</offset><probability>0.5</probability></e>");
		MoodElement element = new MoodElement(xml.DocumentElement);
		Assert.Equal(("rain", true, 6, 3, 0.5f), (element.sound, element.isFolder, element.metre, element.offset, element.probability));

		xml.DocumentElement.RemoveChild(xml.DocumentElement["offset"]);
		// With the offset element removed, the constructor is expected to throw
		// NullReferenceException.
		Assert.Throws<NullReferenceException>(() => new MoodElement(xml.DocumentElement));
	}

	[Fact]
	public void ARiffPlacesEachInstructionAtItsSixteenthAndARhythmFallsBackToRankOne()
	{
		Riff riff = new Riff("xq,-e,1s,2h");
		// Reading q, e, s and h as 4, 2, 1 and 8 sixteenths gives the layout: x sits at slot 0,
		// and the eighth rest at 4 leaves slots 4 and 5 empty. Then 1 lands at 6 and 2 at 7, and
		// rests store nothing.
		Assert.Equal("x4,,,,,,11,28", string.Join(",", Array.ConvertAll(riff.measure, i => i == null ? "" : i.instruction + i.duration)));

		Scene scene = Host.Build();
		Host.Run(1);
		Rhythm violin = ((Conductor)scene.managers.GetComponent(typeof(Conductor))).GetPattern("violin").rhythm;
		Assert.Equal("0e,1e,2e,3e,4e,3e,2e,1e", violin.GetBeat(4).line);
		Assert.Equal("-h,0h", violin.GetBeat(2).line);
	}

	[Fact]
	public void TheMelodySnapsToTheNearestChordToneUpOrDown()
	{
		MusicManager music = Host.Build().music;
		Assert.Equal(60, music.FindClosestKey(60, new[] { "C" }));
		Assert.Equal(62, music.FindClosestKey(61, new[] { "D" }));
		// 64 is four semitones above the C at 60 and eight below the C at 72, so it snaps down to
		// 60. For 61, the D at 62 is the closest, one step up.
		Assert.Equal(60, music.FindClosestKey(64, new[] { "C" }));
	}

	[Fact]
	public void EachBeatPlaysWithTheDelayQueuedOnTheBeatBefore()
	{
		Scene scene = Host.Build();
		// The first frame's step (125 ms) only fills the queue.
		Host.Run(1);
		// Once the metronome is stopped, no further steps run.
		scene.music.musicBox.metronome.StopMetronome();
		Host.Run(10);
		scene.music.AddMelody(1);
		scene.music.QueuePlay(5000);
		// Only one triad sample may play in the eight frames after QueuePlay(5000).
		Assert.Single(Regex.Matches(Host.Output(() => Host.Run(8)), "play Samples/Triad/"));
	}
}
