// Stand-in for the Game Framework's GameObjectHelper.
using UnityEngine;

namespace GameFramework.GameObjects.Components
{
	public static class GameObjectHelper
	{
		/// <summary>Sets the object's active state if there is an object and the state differs.</summary>
		public static void SafeSetActive(GameObject gameObject, bool active)
		{
			if (gameObject && gameObject.activeSelf != active)
				gameObject.SetActive(active);
		}
	}
}
