/*
 * Names the six states a player can be in.
 */
using UnityEngine;

public enum PlayerState
{
    IDLE, MOVING, CROUCH, ACTION, INAIR, EVENT
}
