/*
 * Holds a mood's tempo, ambience name, volume and list of sound elements. Each element can be
 * built from an XML node whose child elements hold its fields.
 */
using System.Xml;
using UnityScript.Lang;

[System.Serializable]
public class Mood
{
	public int bpm = 130;
	public string ambience = "wood";
	public float volume = 1;
	public MoodElement[] elements; //array of sound resources
	
}

[System.Serializable]
public class MoodElement
{
	public string sound;
	public bool isFolder;
	public int metre;
	public int offset;
	public float probability;
	
	public MoodElement() { }
	
	public MoodElement(XmlElement xml) {
		sound = xml.SelectSingleNode("sound").InnerText;
		metre = UnityBuiltins.parseInt(xml.SelectSingleNode("metre").InnerText);
		// Only the exact lowercase text "true" sets the flag.
		isFolder = xml.SelectSingleNode("isFolder").InnerText=="true";
		offset = UnityBuiltins.parseInt(xml.SelectSingleNode("offset").InnerText);
		probability = UnityBuiltins.parseFloat(xml.SelectSingleNode("probability").InnerText);
	}
}
