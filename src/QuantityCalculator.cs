/// <summary>
/// Text of a quantity shown on the profile (GlobalData.VIRUS_QUANTITY_PRIME_D, ProfileBox.6).
/// </summary>
public class QuantityCalculator
{
	public string CalQuantity(int quantity)
	{
		return quantity.ToString();
	}
}
