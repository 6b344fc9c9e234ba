/*
 * Scene switch hooks: level and custom modes save their mode name in PlayerPrefs and then load
 * their scene asynchronously, while Stat loads at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
	public void AsyncLoadLevel()
    {
		PlayerPrefs.SetString ("Mode", "Level");
        SceneManager.LoadSceneAsync("Lobby");
    }

	public void AsyncLoadCustom()
	{
		PlayerPrefs.SetString ("Mode", "Custom");
		SceneManager.LoadSceneAsync("Custom");
	}
	
	public void LoadStat()
	{
        SceneManager.LoadScene("Stat");
	}
}
