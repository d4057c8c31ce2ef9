using UnityEngine;

public class Explosion : MonoBehaviour {

	public GameObject myExplosion;
	public GameObject myVolcan;

	public static int collisionCount=0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.name=="volcan 1" || col.gameObject.name=="Water")
		{
			collisionCount++;
			// The count is static and shared, so only the first crash since the last restart
			// spawns an explosion.
			if(collisionCount == 1) {
				Instantiate(myExplosion, transform.position, transform.rotation);
				}
			}
	}
}
