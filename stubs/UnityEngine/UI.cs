// Stand-in for the Unity engine (not Unity's code): the UI parts the game's scripts read and set.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	/// <summary>value is kept between 0 and maxValue, as Unity keeps it.</summary>
	public class Slider : Behaviour
	{
		float sliderValue, sliderMaxValue = 1;
		public float value { get { return sliderValue; } set { sliderValue = System.Math.Min(System.Math.Max(value, 0), sliderMaxValue); } }
		public float maxValue { get { return sliderMaxValue; } set { sliderMaxValue = value; this.value = sliderValue; } }
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Holds the namespace that Achievements and EndlessMode name in a using directive;
	/// they call nothing in it.</summary>
	static class Namespace { }
}
