/// <summary>
/// Active-skill definitions built from ActiveSkillMasters records, plus a small event class that
/// only holds a HandlerSetStoneMap field set to null. Each integer field of PlayerActiveSkillData
/// is passed through HeapEncryptionMasnager.HeapMask when written and passed through HeapMask again
/// when read. Strings and the args array are stored as given. The three constructors differ mainly
/// in args: ten zeroed slots, nine slots copied from Args01–Args09, or an empty array.
/// </summary>
public class PlayerActiveSkillEventClass
{
    private HandlerSetStoneMap SetDropMap = null;

}

public class PlayerActiveSkillData {
	private int		_id;													// スキルＩＤ
	/// <summary>
	/// The backing field never holds the plain value; a read returns HeapMask applied to the stored
	/// HeapMask result, so code must go through the property rather than _id.
	/// </summary>
	public	int		id		{	get { return HeapEncryptionMasnager.HeapMask(_id); }
		set { _id = HeapEncryptionMasnager.HeapMask(value); } }
	public	string  name	{	get;	set;	}
	public	string  desc_1	{	get;	set;	}	// 説明文
	public	string  desc_2	{	get;	set;	}	// ミニ説明文
	private	int		_cost_1;												// コスト1
	public	int		cost_1	{	get { return HeapEncryptionMasnager.HeapMask(_cost_1); }
		set { _cost_1 = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_cost_2;												// コスト2
	public	int		cost_2	{	get { return HeapEncryptionMasnager.HeapMask(_cost_2); }
		set { _cost_2 = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_delta;													// 1ターン当たりのチャージ量
	public	int		delta	{	get { return HeapEncryptionMasnager.HeapMask(_delta); }
		set { _delta = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_max_lv;												// Lvマックス
	public	int		max_lv	{	get { return HeapEncryptionMasnager.HeapMask(_max_lv); }
		set { _max_lv = HeapEncryptionMasnager.HeapMask(value); } }
	private int		_kind_id;												// スキル処理分類(スキル発動種類)
	public	int		kind_id {	get { return HeapEncryptionMasnager.HeapMask(_kind_id); }
		set { _kind_id = HeapEncryptionMasnager.HeapMask(value); } }
	public	int[]	args	{	get;	set;	}								// 引数
	public	string	effName	{	get;	set;	}

	public PlayerActiveSkillData() {
		args	= new int[10];
	}

	public PlayerActiveSkillData( ActiveSkillMasters pasmd ) {
		id					= pasmd.Id;
		name				= string.Copy( pasmd.Name );
		desc_1				= string.Copy( pasmd.SkillDescription );
		desc_2				= string.Copy( pasmd.IngameSkillDescription );
		cost_1				= pasmd.Cost1;
		cost_2				= pasmd.Cost2;
		delta				= pasmd.Delta;
		max_lv				= pasmd.MaxLv;
		kind_id				= pasmd.KindId;
		args				= new int[9];
		args[0]				= pasmd.Args01;
		args[1]				= pasmd.Args02;
		args[2]				= pasmd.Args03;
		args[3]				= pasmd.Args04;
		args[4]				= pasmd.Args05;
		args[5]				= pasmd.Args06;
		args[6]				= pasmd.Args07;
		args[7]				= pasmd.Args08;
		args[8]				= pasmd.Args09;
		effName				= pasmd.EffName;
	}

	public PlayerActiveSkillData(int Id, string Name,string Desc_1,string Desc_2,int Cost_1,int Cost_2,int Delta,int Max_lv,int Kind_id) {
		id = Id;
		name = Name;
		desc_1 = Desc_1;
		desc_2 = Desc_2;
		cost_1 = Cost_1;
		cost_2 = Cost_2;
		delta = Delta;
		max_lv = Max_lv;
		kind_id = Kind_id;
		// args is empty here, so any args[n] read on an object built this way throws
		// IndexOutOfRangeException.
		args = new int[0];
	}

}
