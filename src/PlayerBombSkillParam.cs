/*
 * Bomb skill parameters: identity and texts, bomb type, a trigger condition with its arguments,
 * and an effect kind with its arguments. Integer fields go through HeapEncryptionMasnager.HeapMask
 * on write and again on read, while the arrays and strings are stored as given.
 * PlayerBombSkillManager builds these from SoulSkillMasters records, or through the five-argument
 * placeholder constructor when data is missing.
 */
using UnityEngine;

public class PlayerBombSkillParam {

	//*************************************************************
	//型(クラス)
	//*************************************************************
	public	int		id		{	get { return HeapEncryptionMasnager.HeapMask(_id); }
		set { _id = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_id;																				// スキルＩＤ
	public	string	name		{	get;	set;	}													// 技名
	public	string	desc		{	get;	set;	}													// 技説明
	public	string	desc2		{	get;	set;	}

	public	int		bomb_type	{	get { return HeapEncryptionMasnager.HeapMask(_bomb_type); }
		set { _bomb_type = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_bomb_type;																			// ボムタイプ（０：通常ボム　１：弱ボム　２：強ボム）

	public	int		invocation_condition_id {	get { return HeapEncryptionMasnager.HeapMask(_invocation_condition_id); }
		set { _invocation_condition_id = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_invocation_condition_id;															// 発生条件（１：パーフェクト　２：タイムアタックコンボ　３：チャレンジ）
	public	int[]	invocation_condition_args	{	get;	set;	}									// 発生条件引数

	public	int		kind_id {	get { return HeapEncryptionMasnager.HeapMask(_kind_id); }
		set { _kind_id = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_kind_id;																			// スキル処理分類（効果タイプ）
	public	int[]	args	{	get;	set;	}															// 引数 

	public PlayerBombSkillParam() {
		// Both arrays get ten zeroed slots here, against nine from the master-record constructor.
		invocation_condition_args	= new int[10];
		args						= new int[10];
	}

	public PlayerBombSkillParam( SoulSkillMasters ssmd ) {
		id = ssmd.Id;
		name						= string.Copy(ssmd.Name);
		desc						= string.Copy(ssmd.DecriptionIngame);
		desc2						= string.Copy(ssmd.DecriptionOutgame);
		// SkillTypeNo feeds bomb_type, TriggerTypeNo the trigger condition, and EffectTypeNo the
		// kind_id that ConfigureBombRangeMap switches on.
		bomb_type					= ssmd.SkillTypeNo;
		invocation_condition_id		= ssmd.TriggerTypeNo;
		// TriggerArgs01 to TriggerArgs09 fill indexes 0 to 8, and Args01 to Args09 do the same for
		// args below.
		invocation_condition_args	= new int[9];
		invocation_condition_args[0]= ssmd.TriggerArgs01;
		invocation_condition_args[1]= ssmd.TriggerArgs02;
		invocation_condition_args[2]= ssmd.TriggerArgs03;
		invocation_condition_args[3]= ssmd.TriggerArgs04;
		invocation_condition_args[4]= ssmd.TriggerArgs05;
		invocation_condition_args[5]= ssmd.TriggerArgs06;
		invocation_condition_args[6]= ssmd.TriggerArgs07;
		invocation_condition_args[7]= ssmd.TriggerArgs08;
		invocation_condition_args[8]= ssmd.TriggerArgs09;
		kind_id						= ssmd.EffectTypeNo;
		args						= new int[9];
		args[0]						= ssmd.Args01;
		args[1]						= ssmd.Args02;
		args[2]						= ssmd.Args03;
		args[3]						= ssmd.Args04;
		args[4]						= ssmd.Args05;
		args[5]						= ssmd.Args06;
		args[6]						= ssmd.Args07;
		args[7]						= ssmd.Args08;
		args[8]						= ssmd.Args09;
	}

	public PlayerBombSkillParam( int Id , string Name , string Desc , int Invocation_condition_id , int Kind_id ) {
		id = Id;
		name = Name;
		desc = Desc;
		bomb_type = 0;
		invocation_condition_id = Invocation_condition_id;
		// Both arrays are empty and desc2 stays null, so callers must check lengths before
		// indexing and allow for a missing second description.
		invocation_condition_args = new int[0];
		kind_id = Kind_id;
		args = new int[0];
	}

}
