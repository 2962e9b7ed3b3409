/*
 * Colors six channel renderers by quality codes read from a pipe-separated string, and resets all
 * six to code 0 in Start.
 */
using System;
using UnityEngine;

public class SignalQuality:MonoBehaviour{
	public Renderer[] insightChannels;

	// Use this for initialization
	void Start () {
		setSignalQuality("0|0|0|0|0|0");
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void setSignalQuality(string qualities){
		if (insightChannels.Length==0) {
			return;		
		}
		char[] sp = "|".ToCharArray();
		string[] insightQuality = qualities.Split(sp);

		// Reads only the first six codes, so the string needs at least six parts and
		// insightChannels at least six entries; extra entries are ignored.
		for (int i = 0; i <= 5; i++) {		
			insightChannels[i].material.color = nodeStatus(int.Parse(insightQuality[i]));
		}
	}

	/// <summary>
	/// Codes 1 to 4 give red, orange, yellow and green; 0 and any other code give black, all at
	/// alpha 0.3.
	/// </summary>
	private Color nodeStatus(int node){
		switch (node) {
		case 0:
			return new Color(Color.black.r,Color.black.g,Color.black.b,0.3f);
		case 1:
			return new Color(Color.red.r,Color.red.g,Color.red.b,0.3f);
		case 2:
			return new Color(1f,0.5f,0f,0.3f);
		case 3:
			return new Color(Color.yellow.r,Color.yellow.g,Color.yellow.b,0.3f);
		case 4:
			return new Color(Color.green.r,Color.green.g,Color.green.b,0.3f);
		default:
			return new Color(Color.black.r,Color.black.g,Color.black.b,0.3f);
		}
	}
}
