/*
 * Spins the object about its z axis each physics step, at a speed randomized again on every
 * enable.
 */
using UnityEngine;

public class Rotator : MonoBehaviour 
{
	public float RotationSpeed = 10f;
	public float RotationSpeedMod;

	float currentRotationSpeed;

	void OnEnable () 
	{
		currentRotationSpeed = RotationSpeed + Utils.RandomMod (RotationSpeedMod);
	}

	void FixedUpdate ()
	{
		transform.Rotate (new Vector3 (0f, 0f, currentRotationSpeed * Time.fixedDeltaTime));
	}
}
