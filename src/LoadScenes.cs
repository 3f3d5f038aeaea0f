using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene loaders for UI events. Each call replaces the current scenes.
/// </summary>
public class LoadScenes : MonoBehaviour {
	[Tooltip("Вызываем эту сцену")]
	public string sceneName;

	// Автооболочка для вызова LoadSceneByName, выбираемого в выпадающем списке
	public void LoadSceneByName(string name) {
		SceneManager.LoadScene (name);
	}

	// Автооболочка для вызова LoadSceneByNumber, выбираемого в выпадающем списке
	public void LoadSceneByNumber(int num) {
		// num is a build-settings index.
		SceneManager.LoadScene (num);
	}

	// Автооболочка для вызова LoadSceneByName, задаваемого значением параметра sceneName
	public void LoadScene() {
		SceneManager.LoadScene (sceneName);
	}
}
