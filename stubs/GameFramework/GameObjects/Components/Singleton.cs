// Stand-in for the Game Framework's Singleton<T>: one live component of a type, reachable through Instance.
using UnityEngine;

namespace GameFramework.GameObjects.Components
{
	public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
	{
		public static T Instance { get; private set; }

		protected virtual void Awake()
		{
			if (Instance != null && Instance != this)
			{
				Destroy(gameObject);
				return;
			}
			Instance = (T)this;
			GameSetup();
		}

		protected virtual void OnDestroy()
		{
			if (Instance == this)
				Instance = null;
		}

		/// <summary>Called from Awake once this component is the instance.</summary>
		protected virtual void GameSetup()
		{
		}
	}
}
