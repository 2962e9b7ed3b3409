/*
 * Pools particle objects loaded from the BrainParticle resource. The first Spawn creates 200 of
 * them, each deactivated in its own Awake, and every Spawn reuses the first inactive one, placing,
 * tinting and playing it. RevertAnimation plays the clip backwards and marks it as reverting, and
 * AutoDestroy then returns it to the pool through DestroyMe.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleControl : MonoBehaviour {
	/// <summary>
	/// Shared by all instances; it is null until the first Spawn and is reset to null once every
	/// member is destroyed, so the next Spawn builds a new pool.
	/// </summary>
	private static List<ParticleControl> particleControls;
	private static int particleNumber = 200;
	public bool IsReverting = false;
	public Color TargetColor;

	public static ParticleControl Spawn(Vector3 pos,Quaternion rotation , Color color){
		//initial
		if (particleControls == null) {
			particleControls = new List<ParticleControl>();
			for (int i = 0; i < particleNumber; i++) {
				GameObject obj = Instantiate(Resources.Load("BrainParticle",typeof(GameObject)),pos,rotation) as GameObject;
				particleControls.Add (obj.GetComponent<ParticleControl>());
			}
		}

		foreach (ParticleControl particle in particleControls) {
			if(!particle.gameObject.activeSelf){
				particle.gameObject.transform.position = pos;
				particle.gameObject.transform.rotation = rotation;
				particle.TargetColor = color;
				particle.SetColor();
				particle.gameObject.SetActive(true);
				particle.PlayAnimation();
				return particle;
			}
		}

		// Reached when all 200 pooled particles are active, so callers can get null back.
		return null;
	}

	void Awake(){
		gameObject.SetActive (false);
	}

	void OnDestroy(){
		particleControls.Remove (this);
		if (particleControls.Count == 0) {
			particleControls=null;		
		}
	}

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayAnimation() {
		GetComponent<Animation> ().Play ();
	}

	public void SetColor() {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().material.SetColor("_TintColor",TargetColor);
	}

	public void DestroyMe() {
		gameObject.SetActive (false);
		IsReverting = false;
		GetComponent<Animation> ().Stop ();
		// Speeds are reset to 1 so that a particle reverted earlier plays forward when it is
		// reused.
		foreach (AnimationState ast in GetComponent<Animation>()) {
			ast.speed=1f;
		}
	}
	
	public void RevertAnimation() {
		foreach (AnimationState ast in GetComponent<Animation>()) {
			ast.speed=-1f;
		}
		IsReverting = true;
	}

	public void AutoDestroy() {
		if (IsReverting) {
			DestroyMe();
		}
	}
}
