/*
 * Waits 0.3 s, fades the logo's alpha in and then out with two chained coroutines, then activates
 * the loading object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuUI : MonoBehaviour
{
	public GameObject Obj_Talvodex_logo;

	public GameObject Obj_FightRush_Loading;

	public Image LOGO;

	public float aa;

	private void Awake()
	{
		Invoke("ShowLogo", 0.3f);
	}

	private void ShowLogo()
	{
		this.Obj_Talvodex_logo.SetActive(true);
		// Vector4.zero makes the logo fully transparent before the fade begins.
		this.LOGO.color = Vector4.zero;
		StartCoroutine("Appear");
	}

	private IEnumerator Appear()
	{
		while (this.LOGO.color.a < 1f)
		{
			// aa is a field and is not reset, so the fade starts from its current value.
			this.aa += Time.deltaTime;
			this.LOGO.color = new Color(1f, 1f, 1f, this.aa);
			yield return 0;
		}
		StartCoroutine("DisAppear");
	}

	private IEnumerator DisAppear()
	{
		while (this.LOGO.color.a > 0f)
		{
			this.aa -= Time.deltaTime;
			this.LOGO.color = new Color(1f, 1f, 1f, this.aa);
			yield return 0;
		}
		this.Obj_Talvodex_logo.SetActive(false);
		this.GOClick();
	}

	public void GOClick()
	{
		this.Obj_FightRush_Loading.SetActive(true);
	}
}
