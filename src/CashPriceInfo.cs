/// <summary>
/// One row of the cash price table: the price of a cash shop entry (sent with the payment info).
/// </summary>
public class CashPriceInfo
{
	public int index;
	public double abr;      // price
}
