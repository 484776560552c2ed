/*
 * Carries no data; GAStartLevel queues it after the level's gem drops.
 */
using UnityEngine;

[System.Serializable]
public class ActionStartFlash : GameAction
{
}
