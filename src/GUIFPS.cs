using UnityEngine;

public class GUIFPS : MonoBehaviour {
  
  private int fps;
  private int frames;
  private float timeleft;
  
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Once a second, the frames counted since the last reset become the displayed fps.
		if(timeleft <= 0.0f)
		{
			fps = frames;
			frames = 0;
			timeleft = 1.0f;
		}
		timeleft -= Time.deltaTime;
		frames++;
		}
		
		void OnGUI()
		{
			GUI.Label(new Rect(10, 10, 100, 100), "FPS : " + fps ,new GUIStyle());
			}
}
