using UnityEngine;

public class Porte : MonoBehaviour {

	public GameObject myPlan;
	public GameObject myFlight;
	/// <summary>
	/// Gates are crossed in order, and only the gate whose number equals currentDoor shows myPlan.
	/// </summary>
	public int doorNumber;
	
	// numero de la porte a franchir 
	public static int currentDoor = 1; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		//si la porte actuel est la porte qu'on active 
		myPlan.active = (currentDoor == doorNumber);
		
		
	}
}
