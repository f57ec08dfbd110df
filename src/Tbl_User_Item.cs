/// <summary>
/// One of the user's items. use_flag tells the cage it is set in (0: none); pos_x and pos_y keep
/// where a furniture piece stands.
/// </summary>
public class Tbl_User_Item
{
	public int category_id;

	public int item_id;

	public int use_flag;

	public int border;

	public int state04;

	public float pos_x;

	public float pos_y;
}
