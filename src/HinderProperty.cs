/*
 * Enumerates two hinder properties; MOVEMENT, being first, is the default value.
 */
using UnityEngine;

public enum HinderProperty
{
	MOVEMENT,
	ATTACK
}
