using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
	public int currentHealth = 100;         // The player's health; the round ends when it is gone.
}
