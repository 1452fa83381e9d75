// A row of a shop's balance sheet: the item's name and its level prices, space-separated.
[System.Serializable]
public class UpgradableCloudData {
	public string name;
	public string prices;

	public int[] Prices() {
		return System.Array.ConvertAll(prices.Split(' ', System.StringSplitOptions.RemoveEmptyEntries), int.Parse);
	}
}
