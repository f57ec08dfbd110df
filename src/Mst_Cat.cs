/// <summary>
/// A master cat. stage_no: the stage that gives it, -8 sold in the shop only, -13 sold once stage
/// condition_patterns1 has 3 stars, 2000 + n the difficult stage n. price_type: 0 coins,
/// 1 diamonds, 2 tickets.
/// </summary>
public class Mst_Cat
{
	public int id;

	public int stage_no;

	public int price_type;

	public int price;

	public string detail;

	public int condition_patterns1;

	public int image_id;

	public string description;
}
