/*
 * Serves as the base for spawned items, holding a spawner link, an id and a background index;
 * unSpawn is an empty virtual hook.
 */
using UnityEngine;

public class itemControll : MonoBehaviour {
	public spawnControll parrentControll;
	public int id;
	public int backGroundIndex;

	void Start () {
		
	}
	public void setPosition(Vector3 pos){
		transform.position = pos;
	}
	public virtual void unSpawn(){
		
	}
}
