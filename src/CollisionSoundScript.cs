/*
 * Plays a clip when this object hits or overlaps another whose tag is in colliderNames, using the
 * clip at the same index in clips.
 */
using UnityEngine;

public class CollisionSoundScript : MonoBehaviour {

	public float minCollisionVelocity;
	public float velocityForMaxVolume;

	public AudioClip[] clips = new AudioClip[1];
	public string[] colliderNames = new string[1];

	public void OnCollisionEnter(Collision collision)
	{
		//based on collision velocity, play sound at that volume
		if(collision.relativeVelocity.sqrMagnitude > minCollisionVelocity*minCollisionVelocity)
		{
			float maxVelocitySqr = velocityForMaxVolume*velocityForMaxVolume;
			float volume = 1f;
			// Volume grows with squared speed: with velocityForMaxVolume 10 and an impact of 5,
			// volume is 25/100 = 0.25.
			if(maxVelocitySqr > collision.relativeVelocity.sqrMagnitude)
				volume = collision.relativeVelocity.sqrMagnitude/maxVelocitySqr;

			PlayCollisionSound(collision.gameObject.tag, volume);
		}

	}
	public void OnTriggerEnter(Collider other)
	{
		// Trigger overlaps have no speed, so they play at full volume.
		PlayCollisionSound(other.gameObject.tag, 1f);
	}

	private void PlayCollisionSound(string colliderTag, float volume)
	{
		for(int i = 0; i < colliderNames.Length; i++)
		{
			if(colliderTag == colliderNames[i])
				AudioSource.PlayClipAtPoint(clips[i], transform.position, volume);
		}
	}
}
