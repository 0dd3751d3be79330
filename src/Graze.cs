/*
 * Declares callbacks for a graze that earns points and a missed graze.
 */
using UnityEngine;

public delegate void GrazeAchievedEventHandler(int AchievedPoints);
public delegate void GrazeMissedEventHandler();
