/*
 * Shows a pickup number above the player. It rises at m_MoveSpeed and fades out, then deactivates
 * itself; OnDisable resets it so it can be enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickNumObj : MonoBehaviour
{
	public float m_MoveSpeed = 500f;

	public float m_IniHeight;

	public float m_CurrentHeight;

	[HideInInspector]
	public float aa = 1f;

	public float StartTransparentTime = 0.7f;

	private float m_PositionX;

	private RectTransform Tran;

	private Image img;

	private GameObject Player;

	private void Awake()
	{
		this.Tran = GetComponent<RectTransform>();
		this.img = GetComponent<Image>();
		// Needs the PlayerControler singleton to exist when this wakes.
		this.Player = MonoSingleton<PlayerControler>.Instance.gameObject;
	}

	private void OnEnable()
	{
		this.m_CurrentHeight = this.m_IniHeight;
		// The starting x is the one Update keeps, x×60 above the player.
		this.Tran.anchoredPosition = new Vector2(this.Player.transform.position.x * 60f, this.m_IniHeight);
	}

	private void Update()
	{
		// X follows the player every frame, at 60 UI units per world unit.
		this.m_PositionX = this.Player.transform.position.x * 60f;
		this.m_CurrentHeight += Time.deltaTime * this.m_MoveSpeed;
		this.Tran.anchoredPosition = new Vector2(this.m_PositionX, this.m_CurrentHeight);
		this.aa -= Time.deltaTime;
		// aa falls by 1 per second from 1, so the image stays opaque for 0.3 s, fades after that
		// and hides at about 1 s.
		if (this.aa < this.StartTransparentTime)
		{
			this.img.color = new Color(1f, 1f, 1f, this.aa);
		}
		if (this.aa < 0.002f)
		{
			gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
		// Restores full opacity and aa so the next enable starts fresh.
		this.img.color = new Color(1f, 1f, 1f, 1f);
		this.aa = 1f;
	}
}
