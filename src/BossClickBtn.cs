/*
 * Runs a click-driven boss fight. Init runs on every enable: it resets the state, reads the boss
 * type from UIManegerMent and the boss HP from the level config, and shows the matching panel.
 * FixedUpdate then sends each physics step to the routine for that type until Lose is set. Car and
 * Box fights race a countdown that ends in a loss. The Enemy fight is turn-based: the opponent
 * attacks when the player idles, and a delayed BackToPlayerRound hands the turn back. Clicks start
 * player attack animations, the four Damage methods apply hits and redraw the bars, and HP at or
 * below 60 counts as defeated.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BossClickBtn : MonoBehaviour
{
	/// <summary>
	/// Animation states matched to the random attack ids 11 to 14 picked in EasyManAttack and
	/// EasyManTwiceAttack.
	/// </summary>
	public enum EasyManAniState
	{
		attack2,
		attack3,
		attack4,
		attack5
	}

	public Button BtnQuickClick;

	public Image ImageQuickClick;

	[HideInInspector]
	public Const.BossType _BossType;

	public GameObject[] AllBossPanel;

	public GameObject CarCountTimeObj;

	public GameObject BoxCountTimeObj;

	public Text CarCountTimeText;

	public Text BoxCountTimeText;

	/// <summary>
	/// Bar slots as used below: 0 car, 1 EasyMan opponent, 2 player, 3 box.
	/// </summary>
	public Image[] BossbloodImg;

	[HideInInspector]
	public int _int_BossType;

	/// <summary>
	/// Set in Init, so it points at the most recently enabled instance.
	/// </summary>
	public static BossClickBtn Instance;

	public ConfigDataObj _configDataObj;

	/// <summary>
	/// Countdown length in seconds, used by both the Car and the Box fight.
	/// </summary>
	public int CarbossTime;

	public int BossHp;

	private int BossCurrentHp;

	private int BossAttack;

	private int PlayerHp;

	public int PlayerCurrentHp;

	private int PlayerAttack;

	public bool broken;

	public bool Lose;

	private int index;

	/// <summary>
	/// Shared fight timer; -1 marks a won Car or Box fight, and BackToPlayerRound resets it to 0.
	/// </summary>
	public float _timer0;

	public int ClickCountNum;

	public bool IsAttacking;

	public bool Win;

	public BossClickBtn.EasyManAniState _EasyManAniState;

	/// <summary>
	/// Turn phase of the Enemy fight: 1 and 2 are click windows of 1 s and 0.5 s, 3 continues an
	/// attack already running, and 4 means the opponent is attacking until BackToPlayerRound sets
	/// it back to 1.
	/// </summary>
	public int RoundForEasyMan = 1;

	/// <summary>
	/// Next whole second at which the countdown text ticks.
	/// </summary>
	private float Index_Time_Count = 1f;

	private void OnEnable()
	{
		this.Init();
	}

	private void FixedUpdate()
	{
		if (!this.Lose)
		{
			this.FightBoss(this._BossType);
		}
	}

	private void Init()
	{
		BossClickBtn.Instance = this;
		this._timer0 = 0f;
		this.RoundForEasyMan = 1;
		this.Win = false;
		this.BossAttack = 44;
		// Attack is the base value, plus 10 in Crazy mode, plus 15 per revive bonus; for example
		// base 20, Crazy and 2 revives gives 20 + 10 + 30 = 60.
		this.PlayerAttack = MonoSingleton<PlayerControler>.Instance.PlayerAttackValue;
		if (MonoSingleton<PlayerControler>.Instance.m_God == PlayerControler.PlayerIsGod.Crazy)
		{
			this.PlayerAttack += 10;
		}
		this.PlayerAttack += MonoSingleton<UIManegerMent>.Instance.BossReviveAttackAdded * 15;
		Debug.LogError("玩家攻击力为：" + this.PlayerAttack);
		this._BossType = MonoSingleton<UIManegerMent>.Instance.UI_BossType;
		this.broken = false;
		for (int i = 0; i < this.BossbloodImg.Length; i++)
		{
			this.BossbloodImg[i].fillAmount = 1f;
		}
		this.ClickCountNum = 0;
		this.ImageQuickClick.gameObject.SetActive(true);
		this._int_BossType = (int)this._BossType;
		// Build index 1 maps to LevelDatas[0], so this needs a level scene at build index 1 or
		// higher.
		int levelIndex = SceneManager.GetActiveScene().buildIndex - 1;
		this.BossHp = this._configDataObj.LevelDatas[levelIndex].BossHp;
		Debug.LogError("Boss血量为：" + this.BossHp);
		this.BossCurrentHp = this.BossHp;
		// The player gets the same HP as the boss, so both bars start at the same scale.
		this.PlayerHp = this.BossHp;
		this.PlayerCurrentHp = this.PlayerHp;
		// The panel is picked by the enum's integer value, so AllBossPanel must follow the enum
		// order.
		this.AllBossPanel[this._int_BossType].SetActive(true);
		this.Lose = false;
		this.IsAttacking = false;
		// Only the Enemy type re-enables the button here; a CountPower click disables it.
		if (this._BossType == Const.BossType.Enemy)
		{
			this.BtnQuickClick.interactable = true;
		}
		this.Index_Time_Count = 1f;
		this.CarCountTimeText.text = string.Empty;
		this.BoxCountTimeText.text = string.Empty;
	}

	private void FightBoss(Const.BossType bossType)
	{
		if (bossType == Const.BossType.Car)
		{
			this.CarBossFighting();
		}
		else if (bossType == Const.BossType.Enemy)
		{
			this.EnemyFighting();
		}
		else if (bossType == Const.BossType.BigEnemy)
		{
			this.BigEnemyFighting();
		}
		else if (bossType == Const.BossType.CoundPower)
		{
			this.CountPowerFighting();
		}
		else if (bossType == Const.BossType.Box)
		{
			this.BoxFighting();
		}
	}

	public void ClickToAttackBoos()
	{
		// Every click counts toward GetScore, even when no attack starts.
		this.ClickCountNum++;
		Const.BossType bossType = this._BossType;
		if (bossType != Const.BossType.Car)
		{
			if (bossType != Const.BossType.Enemy)
			{
				if (bossType != Const.BossType.CoundPower)
				{
					if (bossType == Const.BossType.Box && !this.IsAttacking)
					{
						MonoSingleton<PlayerControler>.Instance.SetRandomAttackAni();
						this.IsAttacking = true;
					}
				}
				else if (!MonoSingleton<PlayerControler>.Instance.isCountingForPower)
				{
					MonoSingleton<PlayerControler>.Instance.SetNextAni(PlayerControler.PlayerAniState.Main_StoringPower_01);
					this.BtnQuickClick.interactable = false;
					MonoSingleton<PlayerControler>.Instance.isCountingForPower = true;
				}
			}
			else if (this.RoundForEasyMan == 1)
			{
				// In round 1 a click counts only inside the first second, and it restarts the
				// timer.
				if (this._timer0 < 1f && !this.IsAttacking)
				{
					MonoSingleton<PlayerControler>.Instance.SetRandomAttackAni();
					this.IsAttacking = true;
					this._timer0 = 0f;
				}
			}
			else if (this.RoundForEasyMan == 2 && this._timer0 < 0.5f && !this.IsAttacking)
			{
				MonoSingleton<PlayerControler>.Instance.SetRandomAttackAni();
				this.IsAttacking = true;
			}
		}
		else if (!this.IsAttacking)
		{
			MonoSingleton<PlayerControler>.Instance.SetRandomAttackAni();
			this.IsAttacking = true;
		}
	}

	/// <summary>
	/// Forces the finished look for the current type: it empties the bar and plays the finishing
	/// effect (Boom for Car, animation 3 for Enemy).
	/// </summary>
	public void WinBlood()
	{
		Const.BossType bossType = this._BossType;
		if (bossType != Const.BossType.Car)
		{
			if (bossType != Const.BossType.Enemy)
			{
				if (bossType != Const.BossType.CoundPower)
				{
					if (bossType == Const.BossType.BigEnemy)
					{
						this.BigEnemyFighting();
					}
					else if (bossType == Const.BossType.Box)
					{
						this.BossbloodImg[3].fillAmount = 0f;
					}
				}
				else
				{
					this.CountPowerFighting();
				}
			}
			else
			{
				this.BossbloodImg[1].fillAmount = 0f;
				EasyManController.Instance.PlayAni(3);
			}
		}
		else
		{
			this.BossbloodImg[0].fillAmount = 0f;
			CarBossObj.Instance.Boom();
		}
	}

	private void CarBossFighting()
	{
		if (this._timer0 > this.Index_Time_Count)
		{
			this.Index_Time_Count += 1f;
			// The shown value is CarbossTime - Index_Time_Count + 1; with CarbossTime 10, once the
			// timer passes 1 s the index becomes 2 and the text shows 9.
			this.CarCountTimeText.text = (this.CarbossTime - this.Index_Time_Count + 1f).ToString();
			if (this.Index_Time_Count != 10f)
			{
				print(this.Index_Time_Count);
				MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Countdown_02, true, 1f);
			}
		}
		// The != -1 check stops the timer after a win, and -1 also fails the >= test below, so a
		// won fight does nothing further.
		if (this._timer0 < this.CarbossTime && this._timer0 != -1f)
		{
			this._timer0 += Time.deltaTime;
			if (!this.broken)
			{
				// Broken is set once HP falls below half but stays above 60; a win is checked only
				// after that. For example, with 1000 HP, 480 sets broken and a later 60 wins.
				if (this.BossCurrentHp < this.BossHp / 2 && this.BossCurrentHp > 60)
				{
					this.broken = true;
				}
			}
			else
			{
				if (this.BossCurrentHp <= 60)
				{
					this._timer0 = -1f;
					this.Win = true;
					this.CarCountTimeText.text = string.Empty;
					return;
				}
			}
		}
		else if (this._timer0 >= this.CarbossTime)
		{
			MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Challenge_failed, true, 1f);
			this.IsAttacking = false;
			this.Lose = true;
			MonoSingleton<PlayerControler>.Instance.SetNextAni(PlayerControler.PlayerAniState.MainChar_Lose_01);
			MonoSingleton<UIManegerMent>.Instance.ShowLosePanel();
			MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Challenge_failed, true, 1f);
		}
	}

	private void EnemyFighting()
	{
		// The win flag is set here, but the timer still advances in the line below during the same
		// step.
		if (this.BossCurrentHp <= 60)
		{
			this._timer0 = -1f;
			this.Win = true;
		}
		this._timer0 += Time.deltaTime;
		if (this.RoundForEasyMan == 1)
		{
			// If the player stays idle longer than 1 s, the opponent attacks, and round 4 blocks
			// further checks until BackToPlayerRound.
			if (this._timer0 > 1f && !this.IsAttacking && !this.Lose)
			{
				Debug.LogError("玩家挂机");
				this.EasyManAttack();
				this.IsAttacking = true;
				this.RoundForEasyMan = 4;
			}
		}
		else if (this.RoundForEasyMan == 2)
		{
			if (this._timer0 > 0.5f && !this.IsAttacking && !this.Lose)
			{
				this.IsAttacking = true;
				Debug.LogError("玩家没有二次攻击");
				this.EasyManAttack();
				this.RoundForEasyMan = 4;
			}
		}
		else if (this.RoundForEasyMan == 3 && this._timer0 > 0.5f && this.IsAttacking && !this.Lose)
		{
			this.EasyManAttack();
			this.RoundForEasyMan = 4;
		}
	}

	private void BigEnemyFighting()
	{
	}

	private void CountPowerFighting()
	{
	}

	private void BoxFighting()
	{
		if (this._timer0 > this.Index_Time_Count)
		{
			this.Index_Time_Count += 1f;
			// The Box countdown uses the same CarbossTime length and the same formula as the Car
			// fight.
			this.BoxCountTimeText.text = (this.CarbossTime - this.Index_Time_Count + 1f).ToString();
			if (this.Index_Time_Count != 10f)
			{
				print(this.Index_Time_Count);
				MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Countdown_02, true, 1f);
			}
		}
		if (this._timer0 < this.CarbossTime && this._timer0 != -1f)
		{
			this._timer0 += Time.deltaTime;
			if (!this.broken)
			{
				if (this.BossCurrentHp < this.BossHp / 2 && this.BossCurrentHp > 60)
				{
					this.broken = true;
				}
			}
			else
			{
				if (this.BossCurrentHp <= 60)
				{
					this._timer0 = -1f;
					this.Win = true;
					this.BoxCountTimeText.text = string.Empty;
					return;
				}
			}
		}
		else if (this._timer0 >= this.CarbossTime)
		{
			MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Challenge_failed, true, 1f);
			this.IsAttacking = false;
			this.Lose = true;
			MonoSingleton<PlayerControler>.Instance.SetNextAni(PlayerControler.PlayerAniState.MainChar_Lose_01);
			MonoSingleton<UIManegerMent>.Instance.ShowLosePanel();
			MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Challenge_failed, true, 1f);
		}
	}

	public void DamageForCar()
	{
		this.BossCurrentHp -= this.PlayerAttack;
		// The fill is current over max; for example 1000 HP hit by 60 gives 940, so 0.94. A
		// negative HP gives a fill clamped to 0.
		this.BossbloodImg[0].fillAmount = (float)this.BossCurrentHp / this.BossHp;
	}

	public void DamageForBox()
	{
		this.BossCurrentHp -= this.PlayerAttack;
		this.BossbloodImg[3].fillAmount = (float)this.BossCurrentHp / this.BossHp;
	}

	public void DamageForEasyMan()
	{
		this.BossCurrentHp -= this.PlayerAttack;
		this.BossbloodImg[1].fillAmount = (float)this.BossCurrentHp / this.BossHp;
	}

	public void DamageForPlayer()
	{
		// Boss damage is the fixed 44 set in Init.
		this.PlayerCurrentHp -= this.BossAttack;
		this.BossbloodImg[2].fillAmount = (float)this.PlayerCurrentHp / this.PlayerHp;
	}

	public void EasyManAttack()
	{
		// The integer Random.Range excludes its maximum, so the id is 11 to 14.
		int attackAni = UnityEngine.Random.Range(11, 15);
		EasyManController.Instance.PlayAni(attackAni);
		// The animation plays before this check; at 60 HP or less the method sets Lose and returns
		// without scheduling the hand-back.
		if (this.PlayerCurrentHp <= 60)
		{
			if (!this.Lose)
			{
				this.Lose = true;
				Debug.LogError("结束咯");
			}
			return;
		}
		switch (attackAni)
		{
		case 11:
			this._EasyManAniState = BossClickBtn.EasyManAniState.attack2;
			break;
		case 12:
			this._EasyManAniState = BossClickBtn.EasyManAniState.attack3;
			break;
		case 13:
			this._EasyManAniState = BossClickBtn.EasyManAniState.attack4;
			break;
		case 14:
			this._EasyManAniState = BossClickBtn.EasyManAniState.attack5;
			break;
		}
		// Picks 1 or 2. A double attack flags DoubleAttack and waits 1.8 s instead of 1 s before
		// the player's turn returns.
		int attackTimes = UnityEngine.Random.Range(1, 3);
		if (attackTimes == 1)
		{
			Invoke("BackToPlayerRound", 1f);
		}
		if (attackTimes == 2)
		{
			Invoke("BackToPlayerRound", 1.8f);
			EasyManController.Instance.DoubleAttack = true;
		}
	}

	/// <summary>
	/// Same as EasyManAttack, but it schedules no return to the player's turn.
	/// </summary>
	public void EasyManTwiceAttack()
	{
		int attackAni = UnityEngine.Random.Range(11, 15);
		EasyManController.Instance.PlayAni(attackAni);
		if (this.PlayerCurrentHp <= 60)
		{
			if (!this.Lose)
			{
				this.Lose = true;
				print("结束咯");
			}
			return;
		}
		switch (attackAni)
		{
		case 11:
			this._EasyManAniState = BossClickBtn.EasyManAniState.attack2;
			break;
		case 12:
			this._EasyManAniState = BossClickBtn.EasyManAniState.attack3;
			break;
		case 13:
			this._EasyManAniState = BossClickBtn.EasyManAniState.attack4;
			break;
		case 14:
			this._EasyManAniState = BossClickBtn.EasyManAniState.attack5;
			break;
		}
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the two Invoke calls above.
	/// </summary>
	public void BackToPlayerRound()
	{
		this.IsAttacking = false;
		this._timer0 = 0f;
		this.RoundForEasyMan = 1;
	}

	public int GetScore()
	{
		// Uses the current attack, including AddAttack bonuses; for example 60 attack × 25 clicks
		// = 1500.
		return this.PlayerAttack * this.ClickCountNum;
	}

	public void AddAttack(int Value)
	{
		this.PlayerAttack += Value;
	}
}
