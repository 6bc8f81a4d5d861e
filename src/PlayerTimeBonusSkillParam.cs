/*
 * Time-bonus skill parameters: ID, texts, group ID, a kind fixed at 1 for master-built objects,
 * and a table of time and multiplier pairs. Integer fields go through
 * HeapEncryptionMasnager.HeapMask. Each TimeTable entry stores its floats as longs through the
 * double-to-integer helpers and converts them back on read. The master constructor copies the
 * bonus rows in the order given, which PlayerBonusSkillManager sorts by postponement seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerTimeBonusSkillParam {

	//*************************************************************
	//型(クラス)
	//*************************************************************
	public	int		id		{	get { return HeapEncryptionMasnager.HeapMask(_id); }
		set { _id = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_id;																				// スキルＩＤ
	public	string	name		{	get;	set;	}													// 名称
	public	string	desc		{	get;	set;	}													// 説明

	public	int		group_id {	get { return HeapEncryptionMasnager.HeapMask(_group_id); }
		set { _group_id = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_group_id;																			// グループＩＤ

	public	int		kind_id {	get { return HeapEncryptionMasnager.HeapMask(_kind_id); }
		set { _kind_id = HeapEncryptionMasnager.HeapMask(value); } }
	private	int		_kind_id;																			// 固定値（１）

	public TimeTable[] 	time_table {	get;	set;	}													// テーブルデータ
	public struct TimeTable {
		private long _sec_time;
		private long _mulf;
		public float 	sec_time {
				get { return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_sec_time); }
				set { _sec_time = (long)HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); } 				// 時間（４位四捨五入で切り捨てる）
		}
		public float 	mulf {
			get { return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_mulf); }
			set { _mulf = (long)HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); } 						//倍率（４位四捨五入で切り捨てる）
		} 
	}

	public PlayerTimeBonusSkillParam() {
	}

	public PlayerTimeBonusSkillParam( RodTimeBonusGroupMasters tbgmd , List<RodTimeBonusMasters> tbmdl  ) {
		id=tbgmd.Id;
		name = string.Copy( tbgmd.Name );
		desc = string.Copy( tbgmd.BonusDescription );

		group_id				= tbgmd.GroupId;
		kind_id					= 1;

		time_table = new TimeTable[ tbmdl.Count ];
		for ( int i = 0 ; i < tbmdl.Count ; i ++ ) {
			// time_table[i] names the array element itself, so the property setter writes into the
			// stored struct; copying the element to a local first would leave the array unchanged.
			time_table[ i ].sec_time	= tbmdl[i].PostponementSecond;
			time_table[ i ].mulf		= tbmdl[i].Magnification;
		}
	}

	/// <summary>
	/// time_table stays null and kind_id stays 0 here, as in the parameterless constructor.
	/// </summary>
	public PlayerTimeBonusSkillParam( int Id , string Name , string Desc , int Group_id ) {
		id = Id;
		name = Name;
		desc = Desc;
		group_id = Group_id;
	}
}
