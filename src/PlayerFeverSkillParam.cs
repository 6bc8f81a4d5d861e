/// <summary>
/// Fever skill parameters with two effect parts, each a kind ID plus an argument array: kind_id
/// with args, and f_kind_id with f_args. Integer fields go through HeapEncryptionMasnager.HeapMask
/// on write and again on read, while strings and arrays are stored as given. The master-record
/// constructor fills both parts from nine numbered columns each, while the other two constructors
/// set only part of the object.
/// </summary>
public class PlayerFeverSkillParam {

	//*************************************************************
	//型(クラス)
	//*************************************************************
	public	int		id		{	get { return HeapEncryptionMasnager.HeapMask(_id); }
		set { _id = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_id;																				// スキルＩＤ
	public	string	name		{	get;	set;	}													// 名称

	public	string	desc		{	get;	set;	}													// 説明

	public	int		kind_id {	get { return HeapEncryptionMasnager.HeapMask(_kind_id); }
		set { _kind_id = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_kind_id;																			// スキル処理分類（固定値１＝実効値アップ）
	public	int[]	args	{	get;	set;	}															// 引数 

	//Fにあたるもの
	public	int		f_kind_id {	get { return HeapEncryptionMasnager.HeapMask(_f_kind_id); }
		set { _f_kind_id = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_f_kind_id;																			// スキル処理分類（固定値２＝Ｆ）
	public	int[]	f_args	{	get;	set;	}															// 引数 

	public	string	effName		{	get;	set;	}

	public PlayerFeverSkillParam() {
		// Only args is allocated, with ten slots; f_args, the strings and effName stay null.
		args				= new int[10];
	}

	public PlayerFeverSkillParam( RodFeverSkillMasters fsmd ) {
		id					= fsmd.Id;
		name				= string.Copy(fsmd.Name);
		desc				= string.Copy(fsmd.Explain);
		kind_id				= fsmd.TypeNo;
		args				= new int[9];
		args[0]				= fsmd.Args01;
		args[1]				= fsmd.Args02;
		args[2]				= fsmd.Args03;
		args[3]				= fsmd.Args04;
		args[4]				= fsmd.Args05;
		args[5]				= fsmd.Args06;
		args[6]				= fsmd.Args07;
		args[7]				= fsmd.Args08;
		args[8]				= fsmd.Args09;
		f_kind_id			= fsmd.FTypeNo;
		// FArgs01 to FArgs09 fill f_args[0] to f_args[8], in parallel with args above.
		f_args				= new int[9];
		f_args[0]			= fsmd.FArgs01;
		f_args[1]			= fsmd.FArgs02;
		f_args[2]			= fsmd.FArgs03;
		f_args[3]			= fsmd.FArgs04;
		f_args[4]			= fsmd.FArgs05;
		f_args[5]			= fsmd.FArgs06;
		f_args[6]			= fsmd.FArgs07;
		f_args[7]			= fsmd.FArgs08;
		f_args[8]			= fsmd.FArgs09;
		effName				= fsmd.EffName;
	}

	public PlayerFeverSkillParam( int Id , string Name , string Desc , int Kind_id ) {
		id = Id;
		name = Name;
		desc = Desc;
		kind_id = Kind_id;
		// f_kind_id stays 0 and f_args and effName stay null, so code reading the second part must
		// allow for that.
		args = new int[0];
	}
}
