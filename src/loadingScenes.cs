/*
 * Loads scenes asynchronously behind a loading overlay. loadingScene shows every child and starts
 * the load. LateUpdate then writes the progress as a whole percent until the load is done, when
 * the coroutine hides the children again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class loadingScenes : MonoBehaviour{
	AsyncOperation loading;
	int nextScene;
	public Text loadingNum;
	public static loadingScenes instance;
	// Use this for initialization
	void Start () {
		instance = this;
	}

	void LateUpdate(){
		if (loading != null && !loading.isDone) {
			// A progress of 0.45 shows as 45%.
			loadingNum.text = (int)(loading.progress * 100) + "%";
		}
	}

	public static loadingScenes getIntance(){
		return instance;
	}

	public void loadingScene(int num){
		GoogleMobileAdsDemoScript.onClick ();
		// -1 reloads the active scene by its build index.
		if (num == -1) {
			nextScene = SceneManager.GetActiveScene ().buildIndex;
		} else {
			nextScene = num;
		}

		foreach (Transform child in transform) {
			child.gameObject.SetActive (true);
		}
		StartCoroutine (loadingScene());
	}

	IEnumerator loadingScene(){
		loading = SceneManager.LoadSceneAsync (nextScene);
		while (!loading.isDone) {
			yield return null;
		}
		foreach (Transform child in transform) {
			child.gameObject.SetActive (false);
		}
	}
}
