using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// The pay table panel (SceneSlotGame.paytablePanel): what each symbol pays by match count at
	/// the current line bet; the Scatter's pays are free spins.
	/// </summary>
	public class UISGPayTable : MonoBehaviour
	{
		public static UISGPayTable instance;
		public Text text;

		void Awake()
		{
			instance = this;
			gameObject.SetActive(false);
		}

		public static void Show(SlotGame slot)
		{
			string table = "";
			for (int i = 0; i < slot.Symbols.Count; i++)
			{
				Symbol symbol = slot.Symbols[i];
				table += i + " " + symbol.type + ":";
				for (int m = 1; m < symbol.reward.Length; m++)
					if (symbol.reward[m] > 0)
						table += " " + m + "x " + (symbol.type == SymbolType.Scatter ? symbol.reward[m] + " free spins" : (symbol.reward[m] * slot.RealBet).ToString());
				table += "\n";
			}
			instance.text.text = table;
			instance.gameObject.SetActive(true);
		}
	}
}
