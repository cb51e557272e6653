// Stand-in for UnityEngine.Audio's mixer: named groups, found by path, that sources route to; nothing is mixed.
using System.Linq;

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }

	public class AudioMixer : Object
	{
		public string[] groupPaths = { "Master", "Master/SFX", "Master/Music" };
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			return groupPaths.Where(p => p.Contains(subPath)).Select(p => new AudioMixerGroup { name = p }).ToArray();
		}
	}
}
