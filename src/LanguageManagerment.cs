/*
 * Holds the UI language in a static field that Awake loads from PlayerPrefs. Each static label
 * property switches on that field and returns the English or Chinese text. Any unmatched enum
 * value falls to the default branch, which returns English. SetLanguage changes the language only
 * in memory, and SaveLanguage also stores it for the next start.
 */
using UnityEngine;

public class LanguageManagerment : MonoSingleton<LanguageManagerment>
{
	/// <summary>
	/// Static so labels can read it without an instance, but the saved choice is loaded only once
	/// Awake has run.
	/// </summary>
	public static Const.LanguageType _LanguageType;

	protected override void Awake()
	{
		base.Awake();
		// Stored values other than 0 or 1 leave the field as it was.
		switch (PlayerPrefs.GetInt("PlayerSetLangu", 0))
		{
		case 0:
			LanguageManagerment._LanguageType = Const.LanguageType.English;
			break;
		case 1:
			LanguageManagerment._LanguageType = Const.LanguageType.Chinese;
			break;
		}
	}

	/// <summary>
	/// Changes only the in-memory value; text already shown keeps its old string until the label
	/// reads the property again.
	/// </summary>
	public static void SetLanguage(int Value)
	{
		switch (Value)
		{
		case 0:
			LanguageManagerment._LanguageType = Const.LanguageType.English;
			break;
		case 1:
			LanguageManagerment._LanguageType = Const.LanguageType.Chinese;
			break;
		}
	}

	/// <summary>
	/// Writes under "PlayerSetLangu", the key Awake reads back on the next start.
	/// </summary>
	public static void SaveLanguage(int value)
	{
		PlayerPrefs.SetInt("PlayerSetLangu", value);
		// The value is stored even if SetLanguage ignores it, so an out-of-range value also leaves
		// the language unchanged on the next start.
		LanguageManagerment.SetLanguage(value);
	}

	/// <summary>
	/// Each getter re-evaluates on every read, so a string cached earlier won't follow a later
	/// language change.
	/// </summary>
	public static string StartGame
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "StartGame";
				break;
			case Const.LanguageType.Chinese:
				result = "开始游戏";
				break;
			default:
				result = "StartGame";
				break;
			}
			return result;
		}
	}

	/// <summary>
	/// Same switch pattern as StartGame; the English text is returned for both the English case and
	/// the default.
	/// </summary>
	public static string Go
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "Go!";
				break;
			case Const.LanguageType.Chinese:
				result = "出发！";
				break;
			default:
				result = "Go!";
				break;
			}
			return result;
		}
	}

	/// <summary>
	/// Read on every access, so a loading screen that reads it once keeps the language from that
	/// moment.
	/// </summary>
	public static string Loading
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "Loading...";
				break;
			case Const.LanguageType.Chinese:
				result = "加载中...";
				break;
			default:
				result = "Loading...";
				break;
			}
			return result;
		}
	}

	/// <summary>
	/// Same pattern: English for the English case and the fallback, Chinese only for the Chinese
	/// case.
	/// </summary>
	public static string Rage
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "RAGE";
				break;
			case Const.LanguageType.Chinese:
				result = "暴走";
				break;
			default:
				result = "RAGE";
				break;
			}
			return result;
		}
	}

	public static string Shop
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "SHOP";
				break;
			case Const.LanguageType.Chinese:
				result = "商店";
				break;
			default:
				result = "SHOP";
				break;
			}
			return result;
		}
	}

	/// <summary>
	/// Text for the lost-challenge state, in the same two-language switch.
	/// </summary>
	public static string ChallengeLose
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "CHALLENGE LOSE";
				break;
			case Const.LanguageType.Chinese:
				result = "挑战失败";
				break;
			default:
				result = "CHALLENGE LOSE";
				break;
			}
			return result;
		}
	}

	public static string Revival
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "REVIVAL";
				break;
			case Const.LanguageType.Chinese:
				result = "复活";
				break;
			default:
				result = "REVIVAL";
				break;
			}
			return result;
		}
	}

	/// <summary>
	/// The English string has no space after the comma, and the Chinese one uses a full-width
	/// comma.
	/// </summary>
	public static string NOThanks
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "NO,THANKS";
				break;
			case Const.LanguageType.Chinese:
				result = "不，谢谢";
				break;
			default:
				result = "NO,THANKS";
				break;
			}
			return result;
		}
	}

	public static string Victory
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "VICTORY";
				break;
			case Const.LanguageType.Chinese:
				result = "胜利";
				break;
			default:
				result = "VICTORY";
				break;
			}
			return result;
		}
	}

	public static string GetIt
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "GET IT";
				break;
			case Const.LanguageType.Chinese:
				result = "拿下它";
				break;
			default:
				result = "GET IT";
				break;
			}
			return result;
		}
	}

	/// <summary>
	/// The property name's casing differs from the English text it returns.
	/// </summary>
	public static string RanDom
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "RANDOM";
				break;
			case Const.LanguageType.Chinese:
				result = "随机";
				break;
			default:
				result = "RANDOM";
				break;
			}
			return result;
		}
	}

	public static string Hat
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "HAT";
				break;
			case Const.LanguageType.Chinese:
				result = "帽子";
				break;
			default:
				result = "HAT";
				break;
			}
			return result;
		}
	}

	public static string Glove
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "GLOVE";
				break;
			case Const.LanguageType.Chinese:
				result = "手套";
				break;
			default:
				result = "GLOVE";
				break;
			}
			return result;
		}
	}

	/// <summary>
	/// The property is plural, but the English text is singular.
	/// </summary>
	public static string Shoes
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "SHOE";
				break;
			case Const.LanguageType.Chinese:
				result = "鞋子";
				break;
			default:
				result = "SHOE";
				break;
			}
			return result;
		}
	}

	public static string GetGems
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "GET GEMS";
				break;
			case Const.LanguageType.Chinese:
				result = "获取宝石";
				break;
			default:
				result = "GET GEMS";
				break;
			}
			return result;
		}
	}

	public static string Settings
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "SETTINGS";
				break;
			case Const.LanguageType.Chinese:
				result = "设置";
				break;
			default:
				result = "SETTINGS";
				break;
			}
			return result;
		}
	}

	public static string Box
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "Box";
				break;
			case Const.LanguageType.Chinese:
				result = "宝箱";
				break;
			default:
				result = "Box";
				break;
			}
			return result;
		}
	}

	/// <summary>
	/// Message for a failed diamond purchase; only the Chinese case changes it.
	/// </summary>
	public static string NotEnough
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "Not Enough Diamonds";
				break;
			case Const.LanguageType.Chinese:
				result = "钻石不足";
				break;
			default:
				result = "Not Enough Diamonds";
				break;
			}
			return result;
		}
	}

	/// <summary>
	/// The last label; any new label needs the same three branches, or the default will return
	/// English.
	/// </summary>
	public static string BestPrize
	{
		get
		{
			string result;
			switch (LanguageManagerment._LanguageType)
			{
			case Const.LanguageType.English:
				result = "BEST PRIZE";
				break;
			case Const.LanguageType.Chinese:
				result = "最高奖励";
				break;
			default:
				result = "BEST PRIZE";
				break;
			}
			return result;
		}
	}
}
