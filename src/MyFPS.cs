/*
 * Shows the average frame rate in a Text every half second, averaging per-frame rates scaled by
 * timeScale; 0.02 s frames at timeScale 1 show 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyFPS : MonoBehaviour
{
    Text t;

    float updateInterval = 0.5f; 
 
    private float accum;
    private float frames;
    private float timeleft;
 
    void Start()
	{
		t = GetComponent<Text> ();
        timeleft = updateInterval;
    }
    void Update()
    {
        timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if( timeleft <= 0.0 )
        {
			if (t)
            	t.text = "" + (accum/frames).ToString("f0");
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
