using UnityEngine;

/// <summary>
/// OnDestroyed subscribers such as the rocket handler receive the Destructable that raised it.
/// </summary>
public delegate void DestroyEventHandler(Destructable source);
public delegate void DestructionEventHandler(Destructable source);

public delegate void DamageEventHandler(Destructable source, int damageAmount);
public delegate void HealEventHandler(Destructable source, int healAmount);
