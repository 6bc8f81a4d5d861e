/// <summary>
/// The cells an enemy of one size covers, as line and lane offsets from its centre cell, for
/// unshifted rows (lv0) and for the half-cell shifted rows (lv1).
/// </summary>
public class MonsterSize_StoneMapStatus
{
	public int[] Lines_lv0;
	public int[] Lanes_lv0;
	public int[] Lines_lv1;
	public int[] Lanes_lv1;

	public MonsterSize_StoneMapStatus(int[] lines_lv0, int[] lanes_lv0, int[] lines_lv1, int[] lanes_lv1)
	{
		Lines_lv0 = lines_lv0;
		Lanes_lv0 = lanes_lv0;
		Lines_lv1 = lines_lv1;
		Lanes_lv1 = lanes_lv1;
	}
}
