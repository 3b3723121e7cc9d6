/*
 * Awake parses the achievements text resource with XmlSerializer into AchievementData: each
 * Achievement element inside Achievements gives a name attribute, and its repeated string1 and
 * string2 elements become lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

// Reads the list of achievements once from Resources/achievements.xml
public class AchievementXML : MonoBehaviour {
	public AchievementData myData;

	void Awake () {
		// A missing resource leaves xml null, so xml.text throws.
		TextAsset xml = Resources.Load("achievements") as TextAsset;
		XmlSerializer serializer = new XmlSerializer(typeof(AchievementData));
		myData = serializer.Deserialize(new StringReader(xml.text)) as AchievementData;
	}
}

[XmlRoot("AchievementData")]
public class AchievementData {
	[XmlArray("Achievements"), XmlArrayItem("Achievement")]
	public List<Achievement> Achievements;
}

public class Achievement {
	[XmlAttribute("name")]
	public string name;
	[XmlElement("string1")]
	public List<string> string1;
	[XmlElement("string2")]
	public List<string> string2;
}
