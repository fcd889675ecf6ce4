/*
 * Fills a progress bar over about a second, then loads the saved level's scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingGame : MonoBehaviour
{
	public Image Up;

	private bool Loading;

	private bool LoadingFinished;

	private void OnEnable()
	{
		this.Loading = true;
	}

	private void Update()
	{
		if (this.Loading)
		{
			if (this.Up.fillAmount < 1f)
			{
				// The fill rises by frame time, so it is full after about one second.
				this.Up.fillAmount += Time.deltaTime;
			}
			else
			{
				this.LoadingFinished = true;
			}
		}
		if (this.LoadingFinished)
		{
			// Clearing both flags makes the scene load fire only once.
			this.Loading = false;
			this.LoadingFinished = false;
			// A missing or zero level is first stored as 1.
			if (PlayerPrefs.GetInt("CurrentLevel", 0) == 0)
			{
				PlayerPrefs.SetInt("CurrentLevel", 1);
			}
			int level = PlayerPrefs.GetInt("CurrentLevel", 1);
			// This maps levels into build indices 1 to 10; for example 11 gives 1, and 10 or 20
			// give 10.
			level %= 10;
			if (level == 0)
			{
				level = 10;
			}
			SceneManager.LoadSceneAsync(level);
		}
	}
}
