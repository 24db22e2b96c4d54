using System.Collections.Generic;
using UnityEngine;

public class bgControll : MonoBehaviour {
	public spawnControll parrentControll;
	public int stt;
	List<Vector3> orgScales = new List<Vector3> ();
	public void setUp(int stt,float posX){
		name = stt.ToString ();
		this.stt = stt;
		transform.position = new Vector3 (posX, 0, 0);
		// Each child shows on a 4-in-10 roll (0 to 3), scaled by 0.5 to 1.1 of its scale as the
		// tile was made.
		int i = 0;
		foreach (Transform child in transform) {
			if (orgScales.Count == i) {
				orgScales.Add (child.localScale);
			}
			int rd = Random.Range (0, 10);
			if (rd <= 3) {
				child.gameObject.SetActive (true);
				child.localScale = orgScales [i] * Random.Range (0.5f, 1.1f);
			} else {
				child.gameObject.SetActive (false);
			}
			i++;
		}
	}
}
