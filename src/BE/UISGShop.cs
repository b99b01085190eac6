namespace BE
{
	/// <summary>
	/// The shop is the slot screen's ShopPanel; its pack buttons call SceneSlotGame.BuyCoinsPack.
	/// </summary>
	public static class UISGShop
	{
		public static void Show()
		{
			SceneSlotGame.instance.ShopPanel.SetActive(true);
		}
	}
}
