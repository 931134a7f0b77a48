/*
 * Each frame moves this legacy particle emitter 3 units below and behind the player's back bone.
 * It pulls every particle 0.11 units toward that point and kills any within 0.1 by zeroing its
 * energy.
 */
using UnityEngine;

public class CitieEffect : MonoBehaviour {

	private Vector3 pos;

	// Use this for initialization
	void Start () 
	{
		pos = gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
        transform.position = Game.player.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bone_back").transform.position + new Vector3(0, -3f, -3f);
		pos = transform.position;

		Particle[] ps = particleEmitter.particles;

		for (int i = 0; i < particleEmitter.particles.Length; i++) 
		{
			Vector3 temp = pos - ps [i].position;
			temp.Normalize ();

			Vector3 v = temp * 0.11f;
			ps[i].position += v;

			float mag = (ps [i].position - pos).magnitude;
			if(mag < 0.1f)
			{
				ps[i].energy = 0;
			}
		}

		particleEmitter.particles = ps;

	}
}
