// Stand-in for the Unity engine, written from what the game's scripts need: art, rendering, light,
// sound and the UI components, which hold their values for the host to show. Not Unity's own code.
namespace UnityEngine
{
	public class Material : Object { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class Light : Behaviour { }

	public class Canvas : Behaviour { }

	/// <summary>
	/// There is no sound device: Play records the clip in Host.Played.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Host.Played.Add(clip);
		}

		public void Stop() => isPlaying = false;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize = 14;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour { }

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
