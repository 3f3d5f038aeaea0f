// Методы для более четкого взаимодйствия с PlayerPrefs
using UnityEngine;

public class MyPP : MonoBehaviour {

	// Прочитать bool-параметр с сохранением его в переменной время выполнения, по возможности
	public static bool GetBoolValue(string paramName, ref bool? paramVar, bool defaultValue) {
		// The cached nullable is filled from PlayerPrefs only on the first read, so later reads do
		// not see other changes to the stored key.
		if (!paramVar.HasValue) {
			// Bools are stored as int, and any nonzero stored value reads as true.
			paramVar = PlayerPrefs.GetInt (paramName, defaultValue ? 1 : 0) != 0;
		}
		return paramVar.Value;
	}

	public static void SetBoolValue(string paramName, ref bool? paramVar, bool value) {
		paramVar = value;
		PlayerPrefs.SetInt (paramName, paramVar.Value ? 1 : 0);
		// Each setter writes to disk at once via Save.
		PlayerPrefs.Save ();
	}

	public static int GetIntValue(string paramName, ref int? paramVar, int defaultValue) {
		if (!paramVar.HasValue) {
			paramVar = PlayerPrefs.GetInt (paramName, defaultValue);
		}
		return paramVar.Value;
	}

	public static void SetIntValue(string paramName, ref int? paramVar, int value) {
		paramVar = value;
		PlayerPrefs.SetInt (paramName, value);
		PlayerPrefs.Save ();
	}
}
