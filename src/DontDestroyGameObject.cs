/*
 * Keeps one instance per objectId alive across scene loads: Start destroys this object if the
 * static list already holds that id, and otherwise registers it and marks it DontDestroyOnLoad.
 */
using System.Collections.Generic;
using UnityEngine;

public class DontDestroyGameObject : MonoBehaviour
{
    public string objectId = "Unique Obj Id";

	static List<DontDestroyGameObject> gameObjectList = new List<DontDestroyGameObject>();
	
	bool IsGameObjectAlreadyCreated()
	{
		foreach (var item in gameObjectList)
		{
			if (item.objectId == objectId)
			{
				return true;
			}
		}
		return false;
    }

    void Start()
	{
        Debug.Log("START FINGER");
        if(IsGameObjectAlreadyCreated())
		{
			Destroy(gameObject);
		}
		else
		{
			gameObjectList.Add(this);
	    	DontDestroyOnLoad(gameObject);

		}
	}
}
