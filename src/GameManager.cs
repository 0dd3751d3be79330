/*
 * Declares the callback signature that is notified with a pause state.
 */
using UnityEngine;

public delegate void GamePausedEventHandler (PauseState pauseState);
