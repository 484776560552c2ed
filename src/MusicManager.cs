/*
 * Generates music procedurally: MusicManager builds a music box with bass, violin and triad
 * performers, picks a mood and a drum loop for each song, and on each metronome beat plays mood
 * samples, a melody snapped to the chord, and the performers. Beats arrive through Beat and
 * QueuePlay, and each is played one beat late using the delta queued a beat earlier. Instantiate
 * must run before StartAudio, NewSong and the beat methods, because they use the components it
 * looks up. NewSong sets the key before SelectMood loads key-specific samples. Note, NoteValue,
 * Rhythm, RhythmBeat and Riff hold note, duration and pattern data, and Riff parses a
 * comma-separated pattern string into instructions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MusicManager : MonoTimeable
{

    public GameObject MusicBoxPrefab;
    public GameObject BassistPrefab;
    public GameObject ViolinistPrefab;
    public GameObject TriadPrefab;
    public GameObject SongsPrefab;

    public Mood[] moods;
    public int lastMoodId = -1;

    GameObject _musicBoxGO;

    /// <summary>
    /// Note name for the song; NewSong takes it from the first entry of the conductor's root chord,
    /// and SelectMood appends it to folder sample file names.
    /// </summary>
    public string key = "A#";

    Metronome _metronome;
    MusicBox _musicBox;
    /// <summary>
    /// Index into moods, or -1 before any mood is chosen; while it is -1, currentMood returns null
    /// and PlayMood and the BPM updates do nothing.
    /// </summary>
    int _currentMoodId = -1;
    AudioSource _source;
    MMTimeable _timeable;
    Conductor _conductor;

    /// <summary>
    /// Clips for the current mood, keyed by element sound name; only clips that loaded are stored,
    /// so PlayMood skips elements whose file was missing.
    /// </summary>
    public Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();

    // the following lets us step a blues riff up from primary to all its notes into
    // blue notes, and then back to just the primary over longer time spans.
    public int[] measureToRank = { 1, 2, 1, 3, 1, 2, 1, 4, 1, 2, 1, 3, 1, 2, 1, 5 };

    Performer _bassist;
    Performer _violinist;
    Performer _triad;
    AudioLowPassFilter _lpFilter;

    /// <summary>
    /// Only the bassist and violinist are driven per beat; the triad is reached separately through
    /// PlayMelody.
    /// </summary>
    Performer[] _performers;
    Songs _songs;

    bool _first;
    int _intensity;
    GameObject _drum;

    /// <summary>
    /// Holds beat deltas so each beat plays with the delta of the one before it; after the first
    /// beat the queue keeps one entry.
    /// </summary>
    Queue<int> _queue = new Queue<int>();

    /// <summary>
    /// Bounds for the tempo ramps: UpdateBPM lerps from _minBpm up to the mood tempo, and
    /// UpdateBPMTime lerps from the mood tempo up to _maxBpm.
    /// </summary>
    float _minBpm = 50;
    float _maxBpm = 150;

    public string[] drumList;
    int _drumIndex;

    /// <summary>
    /// Maps note numbers back to bare note names; FindClosestKey treats only numbers in this map as
    /// candidates.
    /// </summary>
    Dictionary<int, string> _midiToKey = new Dictionary<int, string>();

    /// <summary>
    /// Current melody pitch, reset to 52 by NewSong and walked by PlayMelody.
    /// </summary>
    public int midiNumber;
    public int walkAmount;
    public int melodyToPlay = 0;
    /// <summary>
    /// Range that biases the melody walk: the closer midiNumber is to maxMidi, the more likely the
    /// next step goes down.
    /// </summary>
    public int minMidi = 48;
    public int maxMidi = 65;

    public override void Awake()
    {
        // This source plays the looping ambience clip that SelectMood chooses.
        _source = gameObject.AddComponent (typeof(AudioSource)) as AudioSource;
        _source.loop = true;
        _timeable = new MMTimeable(this);

        // Shuffled once here, and again each time GetNextDrumLoop reaches the end of the list.
        ShuffleDrumList();

        // For each octave 2 to 6 and each name in NOTES, the number from MidiNumber.midi is mapped
        // to the name without its octave; the loop's key shadows the key field.
        for(int j=2; j<7; j++) {
            foreach(string key in MidiNumber.NOTES) {
                int n = MidiNumber.midi(key + j);
                _midiToKey[n] = key;
            }
        }
    }

    public override void Start()
    {

    }

    public override void Instantiate() 
    {
        // The performer objects are parented under the music box, so BroadcastMessage on the music
        // box reaches them and Destroy in StopAudio removes them together.
        _musicBoxGO = (GameObject)Instantiate(MusicBoxPrefab, transform.position, transform.rotation);

        var bass = (GameObject)Instantiate(BassistPrefab, transform.position, transform.rotation);
        bass.transform.parent = _musicBoxGO.transform;

        var viol = (GameObject)Instantiate(ViolinistPrefab, transform.position, transform.rotation);
        viol.transform.parent = _musicBoxGO.transform;

        var triad = (GameObject)Instantiate(TriadPrefab, transform.position, transform.rotation);
        triad.transform.parent = _musicBoxGO.transform;

        var songs = (GameObject)Instantiate(SongsPrefab, transform.position, transform.rotation);
        songs.transform.parent = _musicBoxGO.transform;

        _lpFilter = (AudioLowPassFilter)_musicBoxGO.GetComponent(typeof(AudioLowPassFilter));
        _bassist = (Performer)bass.GetComponent(typeof(Performer));
        _violinist = (Violinist)viol.GetComponent(typeof(Violinist));
        _triad = (Performer)triad.GetComponent(typeof(Performer));
        _songs = (Songs)songs.GetComponent(typeof(Songs));
        // The Conductor is looked up on this object, not on the music box.
        _conductor = (Conductor)GetComponent(typeof(Conductor));
        _performers = new Performer[] { _bassist, _violinist };
        _musicBox= (MusicBox)_musicBoxGO.GetComponent(typeof(MusicBox));
        _metronome = _musicBox.metronome;
    }

    public override void StartAudio()
    {
        _metronome.Register(_timeable);
        _musicBox.StartMusicBox();
    }

    public override void StopAudio() 
    {
        if(_source)
            _source.Stop();

        if(_metronome)
        {
            _musicBox.StopMusicBox();
            _metronome.Unregister(this);
        }

        // Clearing the filter keeps the intensity setter from writing to a destroyed component;
        // since the music box is destroyed, Instantiate must run again before StartAudio.
        _lpFilter = null;

        Destroy(_musicBoxGO);
    }

    public override void NewSong()
    {
        // Resets the melody to a starting pitch of 52 with no notes owed.
        melodyToPlay = 0;
        midiNumber = 52;

        _metronome.StopMetronome();
        _metronome.SetClip(GetNextDrumLoop());
        _metronome.StartMetronome();

        _conductor.song = _songs.GetNewSong();
        _conductor.NextChord();
        _first = false;
        // The key must be set before SelectMood below, which uses it to build folder sample paths.
        key = _conductor.rootChord[0];

        // All three performers, the triad included, are cleared here; ClearAllPerformers covers
        // only the bassist and violinist.
        foreach(Performer p in new Performer[] { _bassist, _violinist, _triad})
            p.ClearPerformer();

        _musicBox.BroadcastMessage("SongUpdated");

        // Setting intensity through the property broadcasts 0 and drops the low-pass cutoff to 20
        // Hz.
        intensity = 0;

        SelectMood();
    }

    public override void AddMelody(int amount) 
    {
        melodyToPlay += amount;
    }
    
    public override void SelectMood()
    {
        int newId = _currentMoodId;
        // Draws until the index differs from the current one, so once a mood is set this loop
        // needs at least two moods to end.
        while(newId == _currentMoodId)
            newId = (int)(Random.value * moods.Length);

        _currentMoodId = newId;
        _metronome.bpm = currentMood.bpm;

        sounds.Clear();

        _source.clip = (AudioClip)Resources.Load("Samples/Atmospheric/" + currentMood.ambience);
        _source.volume = currentMood.volume;
        _source.Play();

        foreach(MoodElement el in currentMood.elements)
        {
            string path = "Samples/Mood/";
            // Folder elements load a key-specific file, e.g. sound pad in key A# loads
            // Samples/Mood/pad/pad_A#; other elements load Samples/Mood/pad directly.
            if(el.isFolder)
                path += el.sound + "/" + el.sound + "_" + key;
            else
                path += el.sound;
       
            AudioClip sound = (AudioClip)Resources.Load(path);
            if(sound)
                sounds[el.sound] = sound;
         }
    }

    public override void DownBeat()
    {
    }
    
    public override void Beat(int delta)
    {
        // Nothing plays until a conductor exists and NewSong has given it a song.
        if(!_conductor)
            return;

        if(_conductor.song == null)
            return;

        QueuePlay(delta);
    }

    public override void QueuePlay(int delta)
    {
        _queue.Enqueue(delta);
        // The first beat only fills the queue; from then on each beat plays the previous beat's
        // delta.
        if(_queue.Count >= 2)
        {
            // longCount runs from 0 to 63, so the chord advances at 0, 16, 32 and 48, four times
            // per cycle.
            if(longCount % 16 == 0)
            {
                if(!_first)
                    _conductor.NextChord();
                _first = false;
            }

            int tmpDelta = _queue.Dequeue();

            PlayMood(tmpDelta);

            PlayMelody(tmpDelta);

            PlayAllPerformers(tmpDelta);
        }
    }

    public override void ClearAllPerformers()
    {
        foreach(Performer p in _performers)
            p.ClearPerformer();
    }

    public override void PlayAllPerformers(int delta)
    {
        // Each performer gets the position within the 16-count measure, e.g. longCount 37 gives 5.
        foreach(Performer p in _performers)
            p.PlayPerformer(longCount % 16, delta);
    }

    public override void PatternAdvanced()
    {
        foreach(Performer p in _performers)
            p.PatternAdvanced();
    }
   
    public override void PlayMood(int delta)
    {
        if(currentMood == null)
            return;

        int moodLength = currentMood.elements.Length;
        for(int i=0; i<moodLength; i++)
        {
            MoodElement moodElement = currentMood.elements[i];
            // An element fires every metre counts, shifted by offset, e.g. metre 4 and offset 1
            // fire at 1, 5, 9 and so on; the C# remainder keeps its sign, so counts below the
            // offset never match.
            if((longCount - moodElement.offset) % moodElement.metre == 0)
            {
                // The element plays when the draw is at or below its probability, so 1 plays every
                // time and 0.25 plays about a quarter of the time.
                float prob = Random.value;
                if(prob > moodElement.probability)
                    continue;

                string name = moodElement.sound;
                if(sounds.ContainsKey(name))
                    PlaySound(name, delta);
            }
        }
    }

    public override void UpdateBPM(float ratio)
    {
        // Mathf.Lerp clamps ratio to 0..1 and the result is truncated, e.g. a mood at 110 bpm with
        // ratio 0.5 gives 80.
        if(currentMood != null)
            _metronome.bpm = (int)Mathf.Lerp(_minBpm, currentMood.bpm, ratio);
    }

    public override void UpdateBPMTime(float ratio)
    {
        // Same ramp above the mood tempo, e.g. 110 bpm with ratio 0.5 gives 130.
        if(currentMood != null)
            _metronome.bpm = (int)Mathf.Lerp(currentMood.bpm, _maxBpm, ratio);
    }

    public override void SetIntensity(int value)
    {
        intensity = value;
    }

    public override int longCount
    {
        // Shifted by one and wrapped to 0..63, so a metronome count of 63 reads as 0.
        get { return (_metronome.longCount + 1) % 64; }
    }

    public override Mood currentMood
    {
        get { return _currentMoodId < 0 ? null : moods[_currentMoodId]; }
    }

    public override MusicBox musicBox
    {
        get { return _musicBox; }
    }

    public override int intensity
    {
        get { return _intensity; }
        set { 
            _intensity = value;
            if(_musicBox)
                _musicBox.BroadcastMessage("SetIntensity", _intensity);
            if(_lpFilter)
                _lpFilter.cutoffFrequency = Mathf.Lerp(20, 15000, (float)value / 100);
        }
    }

    public override void PlaySound(string name, int delta)
    {
        // Each sound gets its own child object with an Sfx at a fixed volume of 0.3, and the
        // coroutine runs on this manager.
        GameObject sample = new GameObject("Sound " + name);
        sample.transform.parent = transform;
        Sfx sfx = (Sfx)sample.AddComponent(typeof(Sfx));
        sfx.sound = sounds[name];
        sfx.volume = 0.3f;
        StartCoroutine(sfx.PlaySound(delta));
    }

    public override AudioClip GetNextDrumLoop()
    {
        // Loads the current entry, then advances; after the last entry the list is reshuffled, so
        // every loop plays once per pass.
        AudioClip clip = (AudioClip)Resources.Load(drumList[_drumIndex]);

        if(++_drumIndex >= drumList.Length)
        {
            ShuffleDrumList();
            _drumIndex = 0;
        }

        return clip;
    }

    public override void ShuffleDrumList()
    {
        // Walks from the end, swapping each slot with a random slot at or before it, in the manner
        // of a Fisher-Yates shuffle.
        int currentIndex = drumList.Length;

        while(0 != currentIndex)
        {
            int randomIndex = (int)(Random.value * currentIndex);
            currentIndex -= 1;
            string temporaryValue = drumList[currentIndex];
            drumList[currentIndex] = drumList[randomIndex];
            drumList[randomIndex] = temporaryValue;
        }
    }

    public override void PlayMelody(int delta)
    {
        // melodyToPlay counts notes owed by AddMelody, and each beat plays at most one.
        if(melodyToPlay == 0) return;

        // If rootChord is null, nothing plays and the note stays owed.
        if(_conductor.rootChord != null)
        {
            // prob is the pitch's place in the range, e.g. 52 gives (52-48)/17, about 0.24, so the
            // step goes up about 76% of the time; above maxMidi the step always goes down, and
            // below minMidi it always goes up.
            float prob = (float)(midiNumber - minMidi) / (float)(maxMidi - minMidi);
            // The step size is 4 or 5, or 6 only when the draw is exactly 1.
            walkAmount = (int)((Random.value * 2 + 4) * (Random.value >= prob ? 1 : -1));
            midiNumber += walkAmount;

            midiNumber = FindClosestKey(midiNumber, _conductor.rootChord);
            List<Note> notes = new List<Note>();
            notes.Add(new Note(midiNumber, NoteValue.SIXTEENTH * 0.6f));

            _triad.synthesizer.PlayNotes(notes, delta);

            melodyToPlay--;
        }
    }

    public override int FindClosestKey(int midiNumber, string[] validKeys)
    {
        // Searches outward one step at a time for the nearest number whose name is in validKeys,
        // e.g. if 56 does not match, 57 does and 55 does not, it returns 57. Ties at equal
        // distance use the same range bias as PlayMelody. If no mapped number has a valid name,
        // the loop never ends.
        int distance = 0;
        bool keysFound = false; // assume no matching keys until we find one

        while(!keysFound) // if we're still searching for keys
        {
            if(_midiToKey.ContainsKey(midiNumber) && System.Array.IndexOf(validKeys, _midiToKey[midiNumber]) >=0)
            {
                keysFound = true; // the current key is a match

            }else // The current key isn't a valid key
            {
                distance++; // Increase distance from original key

                // If there is a matching key above the current key
                bool up = _midiToKey.ContainsKey(midiNumber+distance) && System.Array.IndexOf(validKeys, _midiToKey[midiNumber+distance]) >= 0;

                // If there is a matching key below the current key
                bool down = _midiToKey.ContainsKey(midiNumber-distance) && System.Array.IndexOf(validKeys, _midiToKey[midiNumber-distance]) >= 0;

                if(up && down) // both directions will work
                {
                    // Keep track of the ratio of the key
                    float prob = (float)(midiNumber - minMidi) / (float)(maxMidi - minMidi);

                    midiNumber = (Random.value >= prob) ? (midiNumber+distance) : (midiNumber-distance); // random
                    keysFound = true;

                }else if(up) // if only up will work
                {
                    midiNumber += distance;
                    keysFound = true;

                }else if(down) // If only down will work
                {
                    midiNumber -= distance;
                    keysFound = true;
                }
            }
        }

        return midiNumber;
    }
}

[System.Serializable]
public class Note
{
    /// <summary>
    /// Pitch as a note number, and length in NoteValue units.
    /// </summary>
    public int midiNumber;
    public float duration;

    public Note(int midiNumber, float duration)
    {
        this.midiNumber = midiNumber;
        this.duration = duration;
    }
}

[System.Serializable]
public class NoteValue
{
    /// <summary>
    /// Lengths in units where SIXTEENTH is 1; PlayMelody uses SIXTEENTH * 0.6 for short melody
    /// notes.
    /// </summary>
    [System.NonSerialized] public static float SIXTEENTH = 1f;
    [System.NonSerialized] public static float EIGHTH = 4f;
    [System.NonSerialized] public static float DOTTED_EIGHTH = 6f;
    [System.NonSerialized] public static float HALF = 8f;
    [System.NonSerialized] public static float DOTTED_HALF = 12f;
    [System.NonSerialized] public static float WHOLE = 16f;
}

[System.Serializable]
public class Rhythm
{
    public RhythmBeat[] beats;

    /// <summary>
    /// Built on the first GetBeat and not rebuilt after that, so beats changed later are only seen
    /// after SortBeats is called again.
    /// </summary>
    private Dictionary<int, List<RhythmBeat>> beatsByRank;

    public virtual RhythmBeat GetBeat(int rank)
    {
        if(beatsByRank == null)  // lazy initialize
            SortBeats();

        List<RhythmBeat> beats = null;
        // A rank with no beats falls back to rank 1, so without a rank-1 beat a missing rank
        // throws KeyNotFoundException.
        if(beatsByRank.ContainsKey(rank))
            beats = beatsByRank[rank];
        else
            beats = beatsByRank[1]; // just use level 1, if there's no beats defined for the rank.

        return beats[(int)(Random.value * beats.Count)];
    }

    public virtual void SortBeats()
    {
        // Groups the beats into one list per rank and keeps their order.
        beatsByRank = new Dictionary<int, List<RhythmBeat>>();
        foreach(RhythmBeat rb in beats)
        {
            if(!beatsByRank.ContainsKey(rb.rank))
                beatsByRank[rb.rank] = new List<RhythmBeat>();
            beatsByRank[rb.rank].Add(rb);
        }
    }
}

[System.Serializable]
public class RhythmBeat 
{ 
    public int rank; // 1 - 6, the rank of the drum pattern. We choose beats from Records in the Rhythm that match the pattern rank.

    /// <summary>
    /// The default is sixteen rests, each written in the token format that Riff parses: "-" for a
    /// rest and "s" for a sixteenth.
    /// </summary>
    public string line = "-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s"; // the action to perform for each of 16 tics
}

[System.Serializable]
public class Riff
{

    public float minIntensity;
    public float maxIntensity;
    public int measureIndex = -1; // the index of the measure in the blues scale by rank to use.
    public int count = -1; // the number of times to repeat this riff

    public RiffInstruction[] measure;

    /// <summary>
    /// Lengths in sixteenths for each code letter; the parser truncates them when it moves the
    /// position, so S advances one slot.
    /// </summary>
    [System.NonSerialized]
    static Hashtable INCREMENTS = new Hashtable {
        { "s",       1 }, // sixteenth note
        { "S",       1.5f }, //sixteenth note triplet
        { "e",       2 }, // eighth note
        { "E",       3 }, //eighth note triplet
        { "q",       4 }, //quarter note
        { "Q",       6 }, // quarter note triplet
        { "h",       8 }, //half note
        { "H",       12 }, //half note triplet
        { "w",       16 }  //whole note
        };

    // read a string and convert it to the array of instructions

    public Riff(string line)
    {
        Debug.Log(line);
        int measurePosition = 0;
        string[] beats = line.Split(',');
        UnityScript.Lang.Array instructions = new UnityScript.Lang.Array();
        foreach(string bt in beats)
        {
            string increment = bt[bt.Length - 1] + "";
            string instruction = bt.Substring(0, bt.Length - 1); // rest is instruction
            double incrementCount = System.Convert.ToDouble(INCREMENTS[increment]);
            if(instruction != "-") // don't save off "rests".
                instructions[measurePosition] = new RiffInstruction(
                    instruction, 
                    (float)incrementCount);
            measurePosition += (int)incrementCount;
        }
        measure = instructions.ToBuiltin(typeof(RiffInstruction)) as RiffInstruction[];
    }
}
