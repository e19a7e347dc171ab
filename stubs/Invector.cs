// Stand-in for the Invector third-person controller package, outside code: the damage type, the
// damage receiver and the controller's health, with only the members that EnemyShooting_AI uses.
using UnityEngine;

namespace Invector
{
	[System.Serializable]
	public class vDamage
	{
		public int damageValue;
	}
}

namespace Invector.EventSystems
{
	public interface vIDamageReceiver
	{
		void TakeDamage (vDamage damage, bool hitReaction = true);
	}
}

namespace Invector.CharacterController
{
	using Invector.EventSystems;

	/// <summary>The player's controller: a hit lowers currentHealth by its damageValue.</summary>
	public class vThirdPersonController : MonoBehaviour, vIDamageReceiver
	{
		public float currentHealth = 100;

		public void TakeDamage (vDamage damage, bool hitReaction = true) {
			currentHealth -= damage.damageValue;
		}
	}
}
