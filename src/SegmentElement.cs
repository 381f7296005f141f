/*
 * Returns a segment child to the pose recorded in Awake, plus an optional random offset, each time
 * it is enabled or reset.
 */
using UnityEngine;

public class SegmentElement : MonoBehaviour
{
	public Vector2 RandomPosRange = Vector2.zero;

	Vector3 origPos;

	float originalRotation;
	Rigidbody2D rb;
	Quaternion origQuatRotation;
	Segment segment;
	bool awake;

	void Awake()
	{
		awake = true;
		origPos = transform.localPosition;
		origQuatRotation = transform.rotation;
		rb = GetComponent<Rigidbody2D>();
		if(rb != null)
		{
			originalRotation = rb.rotation;	
		}
	}

	void OnEnable()
	{
		Reset();
	}

	public virtual void Reset()
	{
		// The editor sends Reset before Awake.
		if(!awake)
		{
			return;
		}
		// Reactivating fires OnEnable once the object is active in the hierarchy, and OnEnable
		// calls Reset again.
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}

		// The owning segment is looked up again on every Reset.
		segment = GetComponentInParent<Segment>();

		if(rb != null)
		{
			rb.rotation = originalRotation;
			rb.velocity = Vector2.zero;
			rb.angularVelocity = 0f;
		}
		transform.rotation = origQuatRotation;
		transform.localPosition = origPos + new Vector3(Utils.RandomMod(RandomPosRange.x), Utils.RandomMod(RandomPosRange.y));
	}
}
