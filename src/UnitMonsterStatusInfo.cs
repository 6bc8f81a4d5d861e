/// <summary>
/// Pairs the box entries placed in a slot's main and sub roles.
/// </summary>
public class UnitMonsterStatusInfo {

	public BoxMonsterStatusInfo Main;
	public BoxMonsterStatusInfo Sub;

	public UnitMonsterStatusInfo(BoxMonsterStatusInfo MainInfo, BoxMonsterStatusInfo SubInfo) {

		Main = MainInfo;
		Sub = SubInfo;
	}
}
