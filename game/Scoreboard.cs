/*
 * Draws a ranked kill scoreboard for six fixed player slots with Unity's immediate-mode GUI, in
 * any scene other than START. Each slot's name packs comma-separated fields: colour components at
 * indexes 1 to 3 and the display name at index 4. The value "none" marks an empty slot. Every
 * OnGUI call rebuilds the order by repeatedly picking the highest remaining kill count, and tied
 * counts share a place. Rows are drawn in the top-left corner during play, or centred once both
 * match-finish flags are 1.
 */
using System;
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class Scoreboard : MonoBehaviour
{
	public Font font;
	public Color colorB;
	public Color colorW;
	private int numb;
	/// <summary>
	/// Number of rows OnGUI ranks. When it is larger than the number of filled slots, the extra
	/// picks land on empty slots and draw nothing.
	/// </summary>
	public int PlayerCount;
	public string Player1Name;
	public int Player1Kills;
	public int Player1Deaths;
	/// <summary>
	/// Set to 1 once this slot has been ranked during the current OnGUI pass, and cleared at the
	/// start of each pass.
	/// </summary>
	public int Player1TakeOutList;
	public string Player2Name;
	public int Player2Kills;
	public int Player2Deaths;
	public int Player2TakeOutList;
	public string Player3Name;
	public int Player3Kills;
	public int Player3Deaths;
	public int Player3TakeOutList;
	public string Player4Name;
	public int Player4Kills;
	public int Player4Deaths;
	public int Player4TakeOutList;
	public string Player5Name;
	public int Player5Kills;
	public int Player5Deaths;
	public int Player5TakeOutList;
	public string Player6Name;
	public int Player6Kills;
	public int Player6Deaths;
	public int Player6TakeOutList;
	private string GuiName;
	private int GuiKills;
	private int GuiDeaths;
	private int GuiPlace;
	private int GuiPlaceSub;
	private int GuiKillsB4;
	public Texture ScoreBG;
	public Texture ScoreBG2;
	public int YourPlace;
	public Scoreboard()
	{
		PlayerCount = 1;
		Player1Name = "none";
		Player2Name = "none";
		Player3Name = "none";
		Player4Name = "none";
		Player5Name = "none";
		Player6Name = "none";
		GuiName = "none";
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Application.loadedLevelName != "START")
		{
			// Empty slots get -1 kills, which ranks them below any player with zero or more kills
			// but still above the -2 that OnGUI starts each pick from.
			if (Player1Name == "none")
			{
				Player1Kills = -1;
				Player1Deaths = 0;
			}
			if (Player2Name == "none")
			{
				Player2Kills = -1;
				Player2Deaths = 0;
			}
			if (Player3Name == "none")
			{
				Player3Kills = -1;
				Player3Deaths = 0;
			}
			if (Player4Name == "none")
			{
				Player4Kills = -1;
				Player4Deaths = 0;
			}
			if (Player5Name == "none")
			{
				Player5Kills = -1;
				Player5Deaths = 0;
			}
			if (Player6Name == "none")
			{
				Player6Kills = -1;
				Player6Deaths = 0;
			}
		}
	}

	public virtual void OnGUI()
	{
		if (Application.loadedLevelName != "START")
		{
			GUI.skin.font = font;
			if (Player1Name == "none")
			{
				Player1Kills = -1;
				Player1Deaths = 0;
			}
			if (Player2Name == "none")
			{
				Player2Kills = -1;
				Player2Deaths = 0;
			}
			if (Player3Name == "none")
			{
				Player3Kills = -1;
				Player3Deaths = 0;
			}
			if (Player4Name == "none")
			{
				Player4Kills = -1;
				Player4Deaths = 0;
			}
			if (Player5Name == "none")
			{
				Player5Kills = -1;
				Player5Deaths = 0;
			}
			if (Player6Name == "none")
			{
				Player6Kills = -1;
				Player6Deaths = 0;
			}
			// All ranking state is reset on each call, so no order carries over between frames.
			numb = 0;
			Player1TakeOutList = 0;
			Player2TakeOutList = 0;
			Player3TakeOutList = 0;
			Player4TakeOutList = 0;
			Player5TakeOutList = 0;
			Player6TakeOutList = 0;
			GuiPlace = 0;
			GuiKillsB4 = 0;
			GuiPlaceSub = 0;
			while (numb < PlayerCount)
			{
				numb++;
				GuiName = "none";
				// -2 is below the -1 of empty slots, so each pass picks some untaken slot while
				// one remains.
				GuiKills = -2;
				GuiDeaths = -2;
				// The strict < keeps the first slot with the top count. With 4 kills in both slot
				// 1 and slot 2, slot 1 is ranked first.
				if (Player1TakeOutList == 0 && GuiKills < Player1Kills)
				{
					GuiName = Player1Name;
					GuiKills = Player1Kills;
					GuiDeaths = Player1Deaths;
				}
				if (Player2TakeOutList == 0 && GuiKills < Player2Kills)
				{
					GuiName = Player2Name;
					GuiKills = Player2Kills;
					GuiDeaths = Player2Deaths;
				}
				if (Player3TakeOutList == 0 && GuiKills < Player3Kills)
				{
					GuiName = Player3Name;
					GuiKills = Player3Kills;
					GuiDeaths = Player3Deaths;
				}
				if (Player4TakeOutList == 0 && GuiKills < Player4Kills)
				{
					GuiName = Player4Name;
					GuiKills = Player4Kills;
					GuiDeaths = Player4Deaths;
				}
				if (Player5TakeOutList == 0 && GuiKills < Player5Kills)
				{
					GuiName = Player5Name;
					GuiKills = Player5Kills;
					GuiDeaths = Player5Deaths;
				}
				if (Player6TakeOutList == 0 && GuiKills < Player6Kills)
				{
					GuiName = Player6Name;
					GuiKills = Player6Kills;
					GuiDeaths = Player6Deaths;
				}
				// Slots are marked taken by name, so every slot sharing the picked name drops out
				// at once. Picking "none" removes all empty slots together.
				if (GuiName == Player1Name)
				{
					Player1TakeOutList = 1;
				}
				if (GuiName == Player2Name)
				{
					Player2TakeOutList = 1;
				}
				if (GuiName == Player3Name)
				{
					Player3TakeOutList = 1;
				}
				if (GuiName == Player4Name)
				{
					Player4TakeOutList = 1;
				}
				if (GuiName == Player5Name)
				{
					Player5TakeOutList = 1;
				}
				if (GuiName == Player6Name)
				{
					Player6TakeOutList = 1;
				}
				// Places are dense: the place rises only when the count differs from the previous
				// row, so kills 5, 5, 3 give places 1, 1, 2. The GuiPlaceSub > 0 check makes the
				// first row place 1 even when it has 0 kills, which matches GuiKillsB4's starting
				// value.
				if (GuiKillsB4 == GuiKills && GuiPlaceSub > 0)
				{
				}
				else
				{
					GuiPlaceSub++;
				}
				GuiPlace = GuiPlaceSub;
				GuiKillsB4 = GuiKills;
				if (GuiName != "none" && MainMatchmaker.MatchFinish == 0)
				{
					// Fields 1 to 3 are parsed with the invariant culture, so they use a dot
					// decimal separator in every locale, and a missing field throws. The
					// three-value Color has alpha 1, so subtracting 0.4 leaves the row background
					// at alpha 0.6.
					GUI.color = new Color(float.Parse(GuiName.Split(',')[1], CultureInfo.InvariantCulture.NumberFormat), float.Parse(GuiName.Split(',')[2], CultureInfo.InvariantCulture.NumberFormat), float.Parse(GuiName.Split(',')[3], CultureInfo.InvariantCulture.NumberFormat)) - new Color(0, 0, 0, 0.4f);
					// Rows step 30 pixels down per rank. For numb 1 the texture sits at y -20 and
					// its labels at y 15.
					GUI.DrawTexture(new Rect(0, -50 + numb * 30, 300, 100), ScoreBG, ScaleMode.ScaleToFit, true, 6);
					// Each label is drawn twice: first in colorB, 2 pixels right and down as a
					// shadow, then in colorW on top.
					GUI.color = colorB;
					GUI.Label(new Rect(17, -15 + numb * 30 + 2, 800, 50), GuiPlace + ". " + GuiName.Split(',')[4]);
					GUI.Label(new Rect(202, -15 + numb * 30 + 2, 800, 50), "K: " + GuiKills);
					GUI.color = colorW;
					GUI.Label(new Rect(15, -15 + numb * 30, 800, 50), GuiPlace + ". " + GuiName.Split(',')[4]);
					GUI.Label(new Rect(200, -15 + numb * 30, 800, 50), "K: " + GuiKills);
				}
				if (GuiName != "none")
				{
					// The centred view needs MatchFinish and MatchFinishShow both at 1. It is
					// never drawn in the same pass as the corner view, which needs MatchFinish at
					// 0.
					if (MainMatchmaker.MatchFinish == 1 && MainMatchmaker.MatchFinishShow == 1)
					{
						GUI.color = new Color(float.Parse(GuiName.Split(',')[1], CultureInfo.InvariantCulture.NumberFormat), float.Parse(GuiName.Split(',')[2], CultureInfo.InvariantCulture.NumberFormat), float.Parse(GuiName.Split(',')[3], CultureInfo.InvariantCulture.NumberFormat)) - new Color(0, 0, 0, 0.4f);
						// Screen.width / 2 is integer division. Rows start 130 pixels left of
						// centre and sit 40% of the screen height lower than in the corner layout.
						GUI.DrawTexture(new Rect(Screen.width / 2 - 130, -50 + numb * 30 + Screen.height * 0.4f, 300, 100), ScoreBG2, ScaleMode.ScaleToFit, true, 6);
						GUI.color = colorB;
						GUI.Label(new Rect(Screen.width / 2 - 130 + 19 + 2, -15 + numb * 30 + 2 + Screen.height * 0.4f, 800, 50), GuiPlace + ". " + GuiName.Split(',')[4]);
						GUI.Label(new Rect(Screen.width / 2 - 130 + 204 + 2, -15 + numb * 30 + 2 + Screen.height * 0.4f, 800, 50), "K: " + GuiKills);
						GUI.color = colorW;
						GUI.Label(new Rect(Screen.width / 2 - 130 + 19, -15 + numb * 30 + Screen.height * 0.4f, 800, 50), GuiPlace + ". " + GuiName.Split(',')[4]);
						GUI.Label(new Rect(Screen.width / 2 - 130 + 204, -15 + numb * 30 + Screen.height * 0.4f, 800, 50), "K: " + GuiKills);
					}
				}
			}
		}
	}
}
