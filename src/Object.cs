/*
 * Abstract MonoBehaviour base whose subclasses define damage, destruction and use, with damage and
 * use receiving an actor string.
 */
using UnityEngine;

public abstract class Object : MonoBehaviour {
	public abstract void Damaged(string actor);
	public abstract void Destroyed();
	public abstract void Using(string actor);
}
