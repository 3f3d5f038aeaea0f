using UnityEngine;

public class MyTweenLabel : MonoBehaviour {

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
