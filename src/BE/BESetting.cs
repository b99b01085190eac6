using UnityEngine;

namespace BE
{
	/// <summary>
	/// The player's saved gold: loaded in Awake (a new player gets StartGold), shown each frame.
	/// </summary>
	public class BESetting : MonoBehaviour
	{
		public static BENumber Gold;
		public float StartGold = 1000;

		void Awake()
		{
			Gold = new BENumber(BENumber.IncType.VALUE, "#,##0", 0, 10000000000, PlayerPrefs.GetFloat("Gold", StartGold));
		}

		void Update()
		{
			Gold.Update();
		}

		public static void Save()
		{
			PlayerPrefs.SetFloat("Gold", Gold.Target());
			PlayerPrefs.Save();
		}
	}
}
