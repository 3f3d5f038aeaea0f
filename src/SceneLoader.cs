using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game's scenes by name; each value is a scene's name.
/// </summary>
public class SceneLoader
{
    public enum Scenes { LevelMenu, PuzzlePlay }

    public static void LoadScene(Scenes scene)
    {
        SceneManager.LoadScene(scene.ToString());
    }
}
