/*
 * Declares the callback signature that receives the picked-up drop.
 */
using UnityEngine;

public delegate void DropPickedEventHandler(DropPickup PickedDrop);
