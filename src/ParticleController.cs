/*
 * Links brain fragments to their nearest headset pin and, from sensor strings, spawns colored
 * particles on fragments near a pin with strong band power. Start collects the children of the
 * left and right fragment groups, skipping any named Frags, and NewInitDistance then files each
 * fragment under its nearest pin with a scaled distance. ShowParticleWithSensor parses a pin index
 * and four band powers and divides each power by the cube of each filed fragment's distance.
 * Whenever the result exceeds a gain, it spawns a particle through ParticleControl.
 * UpdatePowerGain replaces the three gains from a pipe-separated string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ParticleController : MonoBehaviour {
	public GameObject LeftFrags;
	public GameObject RightFrags;
	public List<GameObject> Fragments;
	public List<GameObject> HeadsetPins;
	public GameObject ColorSetting;
	/// <summary>
	/// Holds one list per HeadsetPins entry, in the same order; each fragment sits in exactly one
	/// list, that of its nearest pin, or pin 0 if no pin has a FixedPosition child.
	/// </summary>
	private List<List<DistanceObject>> distances;
	public float AlphaGain=15f; 
	public float BetaGain=15f;
	public float ThetaGain=15f;
	/// <summary>
	/// Divides raw distances in NewInitDistance: with 11, a raw distance of 2.2 becomes 2.2*15/11 =
	/// 3.
	/// </summary>
	public int ZoomScale=11;
	// Use this for initialization
	void Start () {
		
		Transform[] leftchildren = LeftFrags.transform.GetComponentsInChildren<Transform>();
		Transform[] rightchildren = RightFrags.transform.GetComponentsInChildren<Transform>();
		
		foreach (Transform child in rightchildren) {
			if(child.gameObject.name!="Frags")
				Fragments.Add(child.gameObject);
		}
		foreach (Transform child in leftchildren) {
			if(child.gameObject.name!="Frags")
				Fragments.Add(child.gameObject);
		}
		
		Debug.LogFormat ("start called");
		NewInitDistance ();
	}

	private void NewInitDistance(){
		distances = new List<List<DistanceObject>>();
		//create dictionary
		for (int i = 0; i < HeadsetPins.Count; i++) {
			List<DistanceObject> list=new List<DistanceObject>();
			distances.Add(list);
		}
		//generated dictionary
		for (int i = 0; i < Fragments.Count; i++) {
			GameObject fragment=Fragments[i];
			int index=0;
			float nearestDistance=float.MaxValue;
			for(int j=0;j<HeadsetPins.Count;j++){
				GameObject headsetPin=HeadsetPins[j];
				Transform[] children = headsetPin.transform.GetComponentsInChildren<Transform>();
				foreach (Transform child in children) {
					// Only children named FixedPosition count as a pin's position, and the strict
					// comparison below means a tie keeps the earlier pin.
					if(child.gameObject.name=="FixedPosition"){
						float pinDistance=Mathf.Abs(Vector3.Distance(child.position,fragment.transform.position));
						if(pinDistance<nearestDistance){
							nearestDistance=pinDistance;
							index=j;
						}
					}
				}
			}
			List<DistanceObject> list=distances[index];
			DistanceObject inst=new DistanceObject();
			inst.distance=nearestDistance*15/ZoomScale;
			inst.index=i;
			list.Add(inst);
			distances[index]=list;
		}
	}

	private void GetEffectSensorList(){
	}
	
	#region Configure
	private void UpdatePowerGain(string parameter)
	{
		// Needs at least 8 characters and exactly three parts, e.g. "20|18|25" sets Alpha 20, Beta
		// 18 and Theta 25; an empty part leaves its gain unchanged.
		if(parameter==null || parameter.Length<8)
			return;

		char[] sp = "|".ToCharArray();
		try
		{
			string[] powers = parameter.Split(sp);
			if (powers.Length!=3)
				return;
			
			if(powers[0] !=null && powers[0].Length>0 )
				AlphaGain = SafeParse(powers[0]);
			if(powers[1] != null && powers[1].Length>0)
				BetaGain = SafeParse(powers[1]);
			if(powers[2]!= null && powers[2].Length>0)
				ThetaGain = SafeParse(powers[2]);
		}
		catch(Exception e)
		{
			Debug.LogWarning(e.Message);
		}
	}
	
	#endregion Configure
	
	/// <summary>
	/// Expects "pin|alpha|beta|delta|gamma", where pin indexes HeadsetPins; any exception is
	/// logged as a warning.
	/// </summary>
	private void ShowParticleWithSensor(string parameter)
	{
		if (parameter == null || parameter.Length < 8)
		{
			return;
		}
		try{
			char[] sp = "|".ToCharArray();
			string[] powers = parameter.Split(sp);
			if(powers.Length!=5){
				powers = null;
				sp = null;
				return;
			}
			if(powers[0] == null && powers[0].Length==0){
				powers = null;
				sp = null;
				return;
			}
			
			// A non-numeric pin makes int.Parse throw, and the catch below logs it as a warning.
			int index = int.Parse(powers[0]);
			float a = 0;
			float b = 0;
			float d = 0;
			float g = 0;						

			if(powers[1] !=null && powers[1].Length>0)
				a = SafeParse(powers[1]);
			if(powers[2] !=null && powers[2].Length>0)
				b = SafeParse(powers[2]);
			if(powers[3] !=null && powers[3].Length>0)
				d = SafeParse(powers[3]);
			if(powers[4] !=null && powers[4].Length>0)
				g = SafeParse(powers[4]);

			// The pin index is checked only after all the parsing, so a bad index just returns
			// with nothing spawned.
			if (index<0||index>=distances.Count) {
				return;		
			}
			for (int i = 0; i < distances[index].Count; i++) {
				// Example: a power of 30 at distance 1.2 gives 30/1.728 ≈ 17.36, which is above
				// the default 15, so a particle spawns; each band is tested separately, so one
				// fragment can get up to four particles per call.
				if(a / Mathf.Pow(distances[index][i].distance,3f)>AlphaGain){
					Color color = ColorSetting.GetComponent<ColorSetting>().Alpha;
					BrainPartShowParticleAnimation(distances[index][i].index,color );
				}
				if(b / Mathf.Pow(distances[index][i].distance,3f)>BetaGain){
					Color color = ColorSetting.GetComponent<ColorSetting>().Beta;
					BrainPartShowParticleAnimation(distances[index][i].index,color );
				}
				if(d / Mathf.Pow(distances[index][i].distance,3f)>BetaGain){
					Color color = ColorSetting.GetComponent<ColorSetting>().Beta;
					BrainPartShowParticleAnimation(distances[index][i].index,color );
				}
				
				if(g / Mathf.Pow(distances[index][i].distance,3f)>ThetaGain){
					Color color = ColorSetting.GetComponent<ColorSetting>().Theta;
					BrainPartShowParticleAnimation(distances[index][i].index,color );
				}
			}

			powers = null;
			sp = null;

		}
		catch (Exception e)
		{
			Debug.LogWarning(e.Message);
		}
	}

	private float SafeParse(string input)
	{  
		// Empty input throws, but the callers check length first; text that fails to parse returns
		// 0, and invariant culture means "1.5" is read with a dot.
		if (string.IsNullOrEmpty(input)) {
			throw new ArgumentNullException ("input");
		}

		float result;
		if (float.TryParse(input, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture,out result)) {
			return result;
		}else{
			return 0;
		}
	}
	
	private void BrainPartShowParticleAnimation(int fragmentIndex, Color color) {
		// Forces zero alpha on the tint whatever alpha the ColorSetting color has.
		color.a=0;
		ParticleControl.Spawn (Fragments [fragmentIndex].transform.position, Fragments [fragmentIndex].transform.rotation, color);
	}
	// Update is called once per frame
	void Update () {
	}
}
