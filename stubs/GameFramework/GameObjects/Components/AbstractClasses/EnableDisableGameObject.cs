// Stand-in for the Game Framework's EnableDisableGameObject: shows one object and hides the other by a condition.
using UnityEngine;

namespace GameFramework.GameObjects.Components.AbstractClasses
{
	public abstract class EnableDisableGameObject : MonoBehaviour
	{
		[Tooltip("Shown while the condition is met, hidden otherwise.")]
		public GameObject ConditionMetGameObject;
		[Tooltip("Shown while the condition is not met, hidden otherwise.")]
		public GameObject ConditionNotMetGameObject;

		public abstract bool IsConditionMet();

		// Checked every frame so a change of the condition shows at once.
		protected virtual void Update()
		{
			bool met = IsConditionMet();
			GameObjectHelper.SafeSetActive(ConditionMetGameObject, met);
			GameObjectHelper.SafeSetActive(ConditionNotMetGameObject, !met);
		}
	}
}
