/*
 * Loads saved player stats on Awake, before any Start method runs.
 */
using UnityEngine;

public class Title : MonoBehaviour
{
	void Awake()
	{
		_PlayerStats.Load();
	}
}
