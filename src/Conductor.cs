/*
 * Steps through a song's chord progression, one chord per NextChord call. Each step publishes the
 * chord, its scale, a three-note root chord and a sorted arpeggio as public fields, then sends
 * "PatternAdvanced" to the GameObject's components. Assigning song calls ResetConductor, and
 * NextChord does nothing until then because the progression is still null. Verse and chorus
 * alternate, each repeated its own number of times.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Conductor : MonoBehaviour
{
	Song _song;
	Chord[] _progression;
	int _progressionIndex;
	int _repeatIndex;
	
	public Chord currentChord;

	public string[] arpeggio;
	public string[] rootChord;
	public string[] scale;
	public int centralNote;
	public int centralOctave = 4;
	
	public Chord mainChord;
	public string[] mainScale;
	
	public int drumCount = -1;
	
	public int chorusRepeat = 4;
	public int verseRepeat = 4;
	public int repeat;
	public int count;
	
	int _nextCount;

	public Conductor()
	{
		repeat = verseRepeat;
	}
		
	public virtual void NextChord()
	{
		if (_progression != null) {
			currentChord = _progression[_progressionIndex];
			scale = currentChord.notes;
			// This is the middle index of the scale; for example, 7 notes give 3.
			centralNote = (scale.Length /2);
			// The scale needs at least four notes. The three picked notes are then sorted into
			// Chord.NOTES order.
			rootChord = new string[] { scale[0], scale[2], scale[3] };
			System.Array.Sort(rootChord, new NoteSorter());
			
			arpeggio = (string[])currentChord.notes.Clone(); // just playing scale for now
			System.Array.Sort(arpeggio, new NoteSorter());

			// count is read before the pass counter moves, so it names the pass this chord belongs
			// to. With verseRepeat 4, the verse passes run count 0 to 3, the chorus carries on
			// from 4 to 7, and going back to the verse restarts at 0.
			count = _nextCount;
			SendMessage("PatternAdvanced");
			
			_progressionIndex++;
			if (_progressionIndex >= _progression.Length) {
				_progressionIndex = 0;
				_nextCount++;
				if (++_repeatIndex >= repeat ) {
					_repeatIndex = 0;

					if (_progression == _song.chordProgression.verse) {
						_progression = _song.chordProgression.chorus;
						repeat = chorusRepeat;
					} else {
						_progression = _song.chordProgression.verse;
						repeat = verseRepeat;
						_nextCount = 0;
					}
				} 							
			}
			
			drumCount++;
			// drumCount cycles through 0 to 15, moving once per chord.
			if (drumCount == 16) drumCount = 0;		
		}
	}
	
	public virtual Pattern GetPattern(string performer)
	{
		if (!_song.patterns.ContainsKey(performer)) return null;
		return _song.patterns[performer];
	}
		
	public virtual void ResetConductor()
	{
		_progression = _song.chordProgression.verse;
		_progressionIndex = 0;
		_repeatIndex = 0;
		repeat = verseRepeat;
		count=0;
		_nextCount=0;
		drumCount = 0;
		currentChord = _progression[_progressionIndex];
		scale = currentChord.notes;
		mainChord = currentChord;
		mainScale = scale;
		SendMessage("PatternAdvanced");
	}
	
	public virtual Song song {
		get {
			return _song;
		}
		set {
			_song = value;
			ResetConductor();
		}
	}
	

	
	public virtual int progressionIndex {
		get {
			return _progressionIndex;
		}
	}
}

[System.Serializable]
internal class NoteSorter : System.Collections.IComparer
{
	public virtual int Compare(object a, object b) 
	{
		// Notes are ordered by their position in Chord.NOTES. A note that is not found gets -1 and
		// sorts first.
		return System.Array.IndexOf(Chord.NOTES, a) - System.Array.IndexOf(Chord.NOTES, b);
	}
}
