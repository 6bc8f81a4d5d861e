/*
 * Turns dictionary data for enemy unit master records into read-only EnemyUnitMasters objects.
 * ConvertToModel reads the list stored under the "enemy_unit_masters" key and builds one object
 * for each element. ConvertToModelSingle reads a single dictionary under that same key and builds
 * one object from it. Both converters fill the private fields through the WWWReceivedBaseModel
 * helpers with the same set of key strings, and the public properties only hand those values back.
 * Nothing else in the class writes a field, so each instance keeps the values the converter gave
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Each instance holds one record: identity and display values, min/max stat pairs, four unit drop
/// slots, three item drop slots and thirty numbered command/ai/rnd triples. The class declares no
/// setters. The two static converters below are the only code that writes the fields, which they
/// can do because they are members of the same class. Adding a column means changing four places
/// together: the field, its property, and the key read in each converter. If one converter is
/// missed, instances built by that converter keep the default value for the new field.
/// </summary>
public class EnemyUnitMasters : IMasters
{
	/// <summary>
	/// Only the converters assign this, so an instance made directly with the public constructor
	/// keeps 0 here.
	/// </summary>
	private int		m_id;
	/// <summary>
	/// This is the only reference-typed field. It is read with GetString rather than GetInteger and
	/// stays null until a converter sets it. Whatever GetString returns for the "name" key is
	/// stored unchanged.
	/// </summary>
	private string	m_name;
	/// <summary>
	/// Kept as a plain integer; this class does no lookup or validation of the id it holds.
	/// </summary>
	private int		m_attribute_masters_id;
	/// <summary>
	/// Like the id above, this is copied as read; nothing here interprets the number.
	/// </summary>
	private int		m_graphics_client_id;
	/// <summary>
	/// Read from the "album_no" key the same way as the other integer fields.
	/// </summary>
	private int		m_album_no;
	/// <summary>
	/// The min and max values come from separate keys. Both are stored as received, and this class
	/// never compares them, so any ordering between the two has to come from the data.
	/// </summary>
	private int		m_attack_turn_min;
	private int		m_attack_turn_max;
	/// <summary>
	/// A single integer copied from "move_pattern"; no range is applied to it here.
	/// </summary>
	private int		m_move_pattern;
	/// <summary>
	/// Read from "max_weak_point" like the other integer fields; this class does no arithmetic on
	/// it.
	/// </summary>
	private int		m_max_weak_point;
	/// <summary>
	/// Each of the hp, attack and defense pairs below is filled from its own min and max keys. None
	/// of the pairs is compared or clamped in this class.
	/// </summary>
	private int		m_min_hp;
	private int		m_max_hp;
	private int		m_min_attack;
	private int		m_max_attack;
	private int		m_min_defense;
	private int		m_max_defense;
	/// <summary>
	/// Copied from the "coin" key with no adjustment.
	/// </summary>
	private int		m_coin;
	/// <summary>
	/// Four unit drop slots, numbered 01 to 04, each holding one id. Their keys have no underscore
	/// before the slot number, as in "drop_slot01__unit_masters_id", and the field names follow
	/// that spelling.
	/// </summary>
	private int		m_drop_slot01__unit_masters_id;
	private int		m_drop_slot02__unit_masters_id;
	private int		m_drop_slot03__unit_masters_id;
	private int		m_drop_slot04__unit_masters_id;
	/// <summary>
	/// Three item drop slots, numbered 01 to 03, each made of a category id and a masters id read
	/// from two keys. Their keys have an underscore before the number ("drop_slot_01__..."), unlike
	/// the unit slots above. A key copied from one group into the other would therefore not read
	/// the same entry.
	/// </summary>
	private int		m_drop_slot_01__item_category_type_masters_id;
	private int		m_drop_slot_01__masters_id;
	private int		m_drop_slot_02__item_category_type_masters_id;
	private int		m_drop_slot_02__masters_id;
	private int		m_drop_slot_03__item_category_type_masters_id;
	private int		m_drop_slot_03__masters_id;
	/// <summary>
	/// First of thirty command, ai and rnd triples, numbered 01 to 30 and stored as separate fields
	/// rather than an array. Each triple shares its two-digit suffix across field, property and
	/// key; for example m_ai_07 pairs with Ai07 and "ai_07". Changing one number means changing it
	/// in all four places.
	/// </summary>
	private int		m_command_01;
	private int		m_ai_01;
	private int		m_rnd_01;
	private int		m_command_02;
	private int		m_ai_02;
	private int		m_rnd_02;
	private int		m_command_03;
	private int		m_ai_03;
	private int		m_rnd_03;
	private int		m_command_04;
	private int		m_ai_04;
	private int		m_rnd_04;
	private int		m_command_05;
	private int		m_ai_05;
	private int		m_rnd_05;
	private int		m_command_06;
	private int		m_ai_06;
	private int		m_rnd_06;
	private int		m_command_07;
	private int		m_ai_07;
	private int		m_rnd_07;
	private int		m_command_08;
	private int		m_ai_08;
	private int		m_rnd_08;
	private int		m_command_09;
	private int		m_ai_09;
	private int		m_rnd_09;
	/// <summary>
	/// The triples keep the same command, ai, rnd order throughout, which is also the order the
	/// converters read them. The order only helps reading, since each field is set by name.
	/// </summary>
	private int		m_command_10;
	private int		m_ai_10;
	private int		m_rnd_10;
	private int		m_command_11;
	private int		m_ai_11;
	private int		m_rnd_11;
	private int		m_command_12;
	private int		m_ai_12;
	private int		m_rnd_12;
	private int		m_command_13;
	private int		m_ai_13;
	private int		m_rnd_13;
	private int		m_command_14;
	private int		m_ai_14;
	private int		m_rnd_14;
	private int		m_command_15;
	private int		m_ai_15;
	private int		m_rnd_15;
	private int		m_command_16;
	private int		m_ai_16;
	private int		m_rnd_16;
	private int		m_command_17;
	private int		m_ai_17;
	private int		m_rnd_17;
	private int		m_command_18;
	private int		m_ai_18;
	private int		m_rnd_18;
	private int		m_command_19;
	private int		m_ai_19;
	private int		m_rnd_19;
	/// <summary>
	/// Triples 20 to 30 follow the same pattern; a gap or repeated suffix here would leave one
	/// field unread and another filled twice.
	/// </summary>
	private int		m_command_20;
	private int		m_ai_20;
	private int		m_rnd_20;
	private int		m_command_21;
	private int		m_ai_21;
	private int		m_rnd_21;
	private int		m_command_22;
	private int		m_ai_22;
	private int		m_rnd_22;
	private int		m_command_23;
	private int		m_ai_23;
	private int		m_rnd_23;
	private int		m_command_24;
	private int		m_ai_24;
	private int		m_rnd_24;
	private int		m_command_25;
	private int		m_ai_25;
	private int		m_rnd_25;
	private int		m_command_26;
	private int		m_ai_26;
	private int		m_rnd_26;
	private int		m_command_27;
	private int		m_ai_27;
	private int		m_rnd_27;
	private int		m_command_28;
	private int		m_ai_28;
	private int		m_rnd_28;
	private int		m_command_29;
	private int		m_ai_29;
	private int		m_rnd_29;
	private int		m_command_30;
	private int		m_ai_30;
	/// <summary>
	/// Last triple. The numbering stops at 30 everywhere it appears, so there is no field for an
	/// index beyond 30.
	/// </summary>
	private int		m_rnd_30;

	/// <summary>
	/// Leaves every int at 0 and m_name at null. The converters call it and then fill the fields.
	/// Any other caller gets an instance whose properties all return those defaults.
	/// </summary>
	public EnemyUnitMasters() {}

	/// <summary>
	/// Each property is get-only and returns its field directly, with no conversion, caching or
	/// checks. Callers see exactly what the converter stored.
	/// </summary>
	public int Id { get {return m_id;} }
	/// <summary>
	/// May return null, either for an instance built with the constructor alone or when GetString
	/// produced null.
	/// </summary>
	public string Name { get {return m_name;} }
	public int AttributeMastersId { get {return m_attribute_masters_id;} }
	public int GraphicsClientId { get {return m_graphics_client_id;} }
	public int AlbumNo { get {return m_album_no;} }
	public int AttackTurnMin { get {return m_attack_turn_min;} }
	public int AttackTurnMax { get {return m_attack_turn_max;} }
	public int MovePattern { get {return m_move_pattern;} }
	public int MaxWeakPoint { get {return m_max_weak_point;} }
	public int MinHp { get {return m_min_hp;} }
	public int MaxHp { get {return m_max_hp;} }
	public int MinAttack { get {return m_min_attack;} }
	public int MaxAttack { get {return m_max_attack;} }
	public int MinDefense { get {return m_min_defense;} }
	public int MaxDefense { get {return m_max_defense;} }
	/// <summary>
	/// Returns the stored integer without any scaling.
	/// </summary>
	public int Coin { get {return m_coin;} }
	/// <summary>
	/// Unit drop-slot ids, one property for each slot from 01 to 04.
	/// </summary>
	public int DropSlot01UnitMastersId { get {return m_drop_slot01__unit_masters_id;} }
	public int DropSlot02UnitMastersId { get {return m_drop_slot02__unit_masters_id;} }
	public int DropSlot03UnitMastersId { get {return m_drop_slot03__unit_masters_id;} }
	public int DropSlot04UnitMastersId { get {return m_drop_slot04__unit_masters_id;} }
	/// <summary>
	/// Item drop slots expose the category id and the masters id as separate properties. A caller
	/// needs both properties with the same slot number to get the full pair.
	/// </summary>
	public int DropSlot01ItemCategoryTypeMastersId { get {return m_drop_slot_01__item_category_type_masters_id;} }
	public int DropSlot01MastersId { get {return m_drop_slot_01__masters_id;} }
	public int DropSlot02ItemCategoryTypeMastersId { get {return m_drop_slot_02__item_category_type_masters_id;} }
	public int DropSlot02MastersId { get {return m_drop_slot_02__masters_id;} }
	public int DropSlot03ItemCategoryTypeMastersId { get {return m_drop_slot_03__item_category_type_masters_id;} }
	public int DropSlot03MastersId { get {return m_drop_slot_03__masters_id;} }
	/// <summary>
	/// Command, ai and rnd accessors, one per field, numbered 01 to 30 like the fields they return.
	/// </summary>
	public int Command01 { get {return m_command_01;} }
	public int Ai01 { get {return m_ai_01;} }
	public int Rnd01 { get {return m_rnd_01;} }
	public int Command02 { get {return m_command_02;} }
	public int Ai02 { get {return m_ai_02;} }
	public int Rnd02 { get {return m_rnd_02;} }
	public int Command03 { get {return m_command_03;} }
	public int Ai03 { get {return m_ai_03;} }
	public int Rnd03 { get {return m_rnd_03;} }
	public int Command04 { get {return m_command_04;} }
	public int Ai04 { get {return m_ai_04;} }
	public int Rnd04 { get {return m_rnd_04;} }
	public int Command05 { get {return m_command_05;} }
	public int Ai05 { get {return m_ai_05;} }
	public int Rnd05 { get {return m_rnd_05;} }
	public int Command06 { get {return m_command_06;} }
	public int Ai06 { get {return m_ai_06;} }
	public int Rnd06 { get {return m_rnd_06;} }
	public int Command07 { get {return m_command_07;} }
	public int Ai07 { get {return m_ai_07;} }
	public int Rnd07 { get {return m_rnd_07;} }
	public int Command08 { get {return m_command_08;} }
	public int Ai08 { get {return m_ai_08;} }
	public int Rnd08 { get {return m_rnd_08;} }
	public int Command09 { get {return m_command_09;} }
	public int Ai09 { get {return m_ai_09;} }
	public int Rnd09 { get {return m_rnd_09;} }
	public int Command10 { get {return m_command_10;} }
	public int Ai10 { get {return m_ai_10;} }
	public int Rnd10 { get {return m_rnd_10;} }
	public int Command11 { get {return m_command_11;} }
	public int Ai11 { get {return m_ai_11;} }
	public int Rnd11 { get {return m_rnd_11;} }
	public int Command12 { get {return m_command_12;} }
	public int Ai12 { get {return m_ai_12;} }
	public int Rnd12 { get {return m_rnd_12;} }
	public int Command13 { get {return m_command_13;} }
	public int Ai13 { get {return m_ai_13;} }
	public int Rnd13 { get {return m_rnd_13;} }
	public int Command14 { get {return m_command_14;} }
	public int Ai14 { get {return m_ai_14;} }
	public int Rnd14 { get {return m_rnd_14;} }
	public int Command15 { get {return m_command_15;} }
	public int Ai15 { get {return m_ai_15;} }
	public int Rnd15 { get {return m_rnd_15;} }
	public int Command16 { get {return m_command_16;} }
	public int Ai16 { get {return m_ai_16;} }
	public int Rnd16 { get {return m_rnd_16;} }
	public int Command17 { get {return m_command_17;} }
	public int Ai17 { get {return m_ai_17;} }
	public int Rnd17 { get {return m_rnd_17;} }
	public int Command18 { get {return m_command_18;} }
	public int Ai18 { get {return m_ai_18;} }
	public int Rnd18 { get {return m_rnd_18;} }
	public int Command19 { get {return m_command_19;} }
	public int Ai19 { get {return m_ai_19;} }
	public int Rnd19 { get {return m_rnd_19;} }
	public int Command20 { get {return m_command_20;} }
	public int Ai20 { get {return m_ai_20;} }
	public int Rnd20 { get {return m_rnd_20;} }
	public int Command21 { get {return m_command_21;} }
	public int Ai21 { get {return m_ai_21;} }
	public int Rnd21 { get {return m_rnd_21;} }
	public int Command22 { get {return m_command_22;} }
	public int Ai22 { get {return m_ai_22;} }
	public int Rnd22 { get {return m_rnd_22;} }
	public int Command23 { get {return m_command_23;} }
	public int Ai23 { get {return m_ai_23;} }
	public int Rnd23 { get {return m_rnd_23;} }
	public int Command24 { get {return m_command_24;} }
	public int Ai24 { get {return m_ai_24;} }
	public int Rnd24 { get {return m_rnd_24;} }
	public int Command25 { get {return m_command_25;} }
	public int Ai25 { get {return m_ai_25;} }
	public int Rnd25 { get {return m_rnd_25;} }
	public int Command26 { get {return m_command_26;} }
	public int Ai26 { get {return m_ai_26;} }
	public int Rnd26 { get {return m_rnd_26;} }
	public int Command27 { get {return m_command_27;} }
	public int Ai27 { get {return m_ai_27;} }
	public int Rnd27 { get {return m_rnd_27;} }
	public int Command28 { get {return m_command_28;} }
	public int Ai28 { get {return m_ai_28;} }
	public int Rnd28 { get {return m_rnd_28;} }
	public int Command29 { get {return m_command_29;} }
	public int Ai29 { get {return m_ai_29;} }
	public int Rnd29 { get {return m_rnd_29;} }
	public int Command30 { get {return m_command_30;} }
	public int Ai30 { get {return m_ai_30;} }
	/// <summary>
	/// No property or method here returns the triples as a collection, so code that walks all
	/// thirty has to name each property.
	/// </summary>
	public int Rnd30 { get {return m_rnd_30;} }


	/// <summary>
	/// Builds one instance for each element of the list found under "enemy_unit_masters" in dict.
	/// It returns null whenever GetList returns null. An empty list gives a zero-length array
	/// instead, so callers can tell a missing list from an empty one. For a list of three
	/// dictionaries the result has length 3, and element i is built from list element i, so order
	/// is kept.
	/// </summary>
	public static EnemyUnitMasters[] ConvertToModel(IDictionary dict)
	{
		// Uses the same key string as ConvertToModelSingle; here the value is taken as a list,
		// there as a single dictionary.
		IList rList = WWWReceivedBaseModel.GetList(dict, "enemy_unit_masters");
		// This return happens before any array is allocated, so no partial result reaches the
		// caller.
		if (rList == null)
			return null;
		// The count is read once and used both to size the array and to bound the loop. Every slot
		// in rModel is therefore assigned exactly once.
		int rCnt = rList.Count;
		// Elements start out null; each is filled only by the assignment at the end of its own
		// iteration.
		EnemyUnitMasters[] rModel = new EnemyUnitMasters[rCnt];
		// Walks the list from index 0 upward so that array order matches list order.
		for (int i = 0; i < rCnt; ++i)
		{
			// Each element is taken as the dictionary of one record's key/value pairs.
			IDictionary rDict = rList[i] as IDictionary;
			// A new instance is created for each element, so no two array slots share an object.
			EnemyUnitMasters rBuf = new EnemyUnitMasters();
			// Scalar fields are read first. Each key is passed as the exact string the field is
			// read under, so renaming a key string changes which entry is read.
			rBuf.m_id = WWWReceivedBaseModel.GetInteger(rDict, "id");
			// name is the only value read with GetString; every other field uses GetInteger.
			rBuf.m_name = WWWReceivedBaseModel.GetString(rDict, "name");
			rBuf.m_attribute_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "attribute_masters_id");
			rBuf.m_graphics_client_id = WWWReceivedBaseModel.GetInteger(rDict, "graphics_client_id");
			rBuf.m_album_no = WWWReceivedBaseModel.GetInteger(rDict, "album_no");
			// The min and max keys are read one after another, each into its own field, with
			// nothing tying the two values together.
			rBuf.m_attack_turn_min = WWWReceivedBaseModel.GetInteger(rDict, "attack_turn_min");
			rBuf.m_attack_turn_max = WWWReceivedBaseModel.GetInteger(rDict, "attack_turn_max");
			rBuf.m_move_pattern = WWWReceivedBaseModel.GetInteger(rDict, "move_pattern");
			rBuf.m_max_weak_point = WWWReceivedBaseModel.GetInteger(rDict, "max_weak_point");
			// The hp, attack and defense pairs follow the same min-then-max pattern.
			rBuf.m_min_hp = WWWReceivedBaseModel.GetInteger(rDict, "min_hp");
			rBuf.m_max_hp = WWWReceivedBaseModel.GetInteger(rDict, "max_hp");
			rBuf.m_min_attack = WWWReceivedBaseModel.GetInteger(rDict, "min_attack");
			rBuf.m_max_attack = WWWReceivedBaseModel.GetInteger(rDict, "max_attack");
			rBuf.m_min_defense = WWWReceivedBaseModel.GetInteger(rDict, "min_defense");
			rBuf.m_max_defense = WWWReceivedBaseModel.GetInteger(rDict, "max_defense");
			rBuf.m_coin = WWWReceivedBaseModel.GetInteger(rDict, "coin");
			// Unit drop slots use keys without an underscore before the slot number, matching the
			// field names.
			rBuf.m_drop_slot01__unit_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot01__unit_masters_id");
			rBuf.m_drop_slot02__unit_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot02__unit_masters_id");
			rBuf.m_drop_slot03__unit_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot03__unit_masters_id");
			rBuf.m_drop_slot04__unit_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot04__unit_masters_id");
			// Item drop slots use keys with an underscore before the slot number and read two keys
			// for each slot.
			rBuf.m_drop_slot_01__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_01__item_category_type_masters_id");
			rBuf.m_drop_slot_01__masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_01__masters_id");
			rBuf.m_drop_slot_02__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_02__item_category_type_masters_id");
			rBuf.m_drop_slot_02__masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_02__masters_id");
			rBuf.m_drop_slot_03__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_03__item_category_type_masters_id");
			rBuf.m_drop_slot_03__masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_03__masters_id");
			// From here the thirty triples are read in command, ai, rnd order. The same key
			// strings appear in ConvertToModelSingle, and the two lists must stay identical for
			// both converters to fill the same fields.
			rBuf.m_command_01 = WWWReceivedBaseModel.GetInteger(rDict, "command_01");
			rBuf.m_ai_01 = WWWReceivedBaseModel.GetInteger(rDict, "ai_01");
			rBuf.m_rnd_01 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_01");
			rBuf.m_command_02 = WWWReceivedBaseModel.GetInteger(rDict, "command_02");
			rBuf.m_ai_02 = WWWReceivedBaseModel.GetInteger(rDict, "ai_02");
			rBuf.m_rnd_02 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_02");
			rBuf.m_command_03 = WWWReceivedBaseModel.GetInteger(rDict, "command_03");
			rBuf.m_ai_03 = WWWReceivedBaseModel.GetInteger(rDict, "ai_03");
			rBuf.m_rnd_03 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_03");
			rBuf.m_command_04 = WWWReceivedBaseModel.GetInteger(rDict, "command_04");
			rBuf.m_ai_04 = WWWReceivedBaseModel.GetInteger(rDict, "ai_04");
			rBuf.m_rnd_04 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_04");
			rBuf.m_command_05 = WWWReceivedBaseModel.GetInteger(rDict, "command_05");
			rBuf.m_ai_05 = WWWReceivedBaseModel.GetInteger(rDict, "ai_05");
			rBuf.m_rnd_05 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_05");
			rBuf.m_command_06 = WWWReceivedBaseModel.GetInteger(rDict, "command_06");
			rBuf.m_ai_06 = WWWReceivedBaseModel.GetInteger(rDict, "ai_06");
			rBuf.m_rnd_06 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_06");
			rBuf.m_command_07 = WWWReceivedBaseModel.GetInteger(rDict, "command_07");
			rBuf.m_ai_07 = WWWReceivedBaseModel.GetInteger(rDict, "ai_07");
			rBuf.m_rnd_07 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_07");
			rBuf.m_command_08 = WWWReceivedBaseModel.GetInteger(rDict, "command_08");
			rBuf.m_ai_08 = WWWReceivedBaseModel.GetInteger(rDict, "ai_08");
			rBuf.m_rnd_08 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_08");
			rBuf.m_command_09 = WWWReceivedBaseModel.GetInteger(rDict, "command_09");
			rBuf.m_ai_09 = WWWReceivedBaseModel.GetInteger(rDict, "ai_09");
			rBuf.m_rnd_09 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_09");
			rBuf.m_command_10 = WWWReceivedBaseModel.GetInteger(rDict, "command_10");
			rBuf.m_ai_10 = WWWReceivedBaseModel.GetInteger(rDict, "ai_10");
			rBuf.m_rnd_10 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_10");
			rBuf.m_command_11 = WWWReceivedBaseModel.GetInteger(rDict, "command_11");
			rBuf.m_ai_11 = WWWReceivedBaseModel.GetInteger(rDict, "ai_11");
			rBuf.m_rnd_11 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_11");
			rBuf.m_command_12 = WWWReceivedBaseModel.GetInteger(rDict, "command_12");
			rBuf.m_ai_12 = WWWReceivedBaseModel.GetInteger(rDict, "ai_12");
			rBuf.m_rnd_12 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_12");
			rBuf.m_command_13 = WWWReceivedBaseModel.GetInteger(rDict, "command_13");
			rBuf.m_ai_13 = WWWReceivedBaseModel.GetInteger(rDict, "ai_13");
			rBuf.m_rnd_13 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_13");
			rBuf.m_command_14 = WWWReceivedBaseModel.GetInteger(rDict, "command_14");
			rBuf.m_ai_14 = WWWReceivedBaseModel.GetInteger(rDict, "ai_14");
			rBuf.m_rnd_14 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_14");
			rBuf.m_command_15 = WWWReceivedBaseModel.GetInteger(rDict, "command_15");
			rBuf.m_ai_15 = WWWReceivedBaseModel.GetInteger(rDict, "ai_15");
			rBuf.m_rnd_15 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_15");
			rBuf.m_command_16 = WWWReceivedBaseModel.GetInteger(rDict, "command_16");
			rBuf.m_ai_16 = WWWReceivedBaseModel.GetInteger(rDict, "ai_16");
			rBuf.m_rnd_16 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_16");
			rBuf.m_command_17 = WWWReceivedBaseModel.GetInteger(rDict, "command_17");
			rBuf.m_ai_17 = WWWReceivedBaseModel.GetInteger(rDict, "ai_17");
			rBuf.m_rnd_17 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_17");
			rBuf.m_command_18 = WWWReceivedBaseModel.GetInteger(rDict, "command_18");
			rBuf.m_ai_18 = WWWReceivedBaseModel.GetInteger(rDict, "ai_18");
			rBuf.m_rnd_18 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_18");
			rBuf.m_command_19 = WWWReceivedBaseModel.GetInteger(rDict, "command_19");
			rBuf.m_ai_19 = WWWReceivedBaseModel.GetInteger(rDict, "ai_19");
			rBuf.m_rnd_19 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_19");
			// Each line pairs one field with the key carrying the same name and suffix, so a typo
			// in either would fill the wrong field or read the wrong key.
			rBuf.m_command_20 = WWWReceivedBaseModel.GetInteger(rDict, "command_20");
			rBuf.m_ai_20 = WWWReceivedBaseModel.GetInteger(rDict, "ai_20");
			rBuf.m_rnd_20 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_20");
			rBuf.m_command_21 = WWWReceivedBaseModel.GetInteger(rDict, "command_21");
			rBuf.m_ai_21 = WWWReceivedBaseModel.GetInteger(rDict, "ai_21");
			rBuf.m_rnd_21 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_21");
			rBuf.m_command_22 = WWWReceivedBaseModel.GetInteger(rDict, "command_22");
			rBuf.m_ai_22 = WWWReceivedBaseModel.GetInteger(rDict, "ai_22");
			rBuf.m_rnd_22 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_22");
			rBuf.m_command_23 = WWWReceivedBaseModel.GetInteger(rDict, "command_23");
			rBuf.m_ai_23 = WWWReceivedBaseModel.GetInteger(rDict, "ai_23");
			rBuf.m_rnd_23 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_23");
			rBuf.m_command_24 = WWWReceivedBaseModel.GetInteger(rDict, "command_24");
			rBuf.m_ai_24 = WWWReceivedBaseModel.GetInteger(rDict, "ai_24");
			rBuf.m_rnd_24 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_24");
			rBuf.m_command_25 = WWWReceivedBaseModel.GetInteger(rDict, "command_25");
			rBuf.m_ai_25 = WWWReceivedBaseModel.GetInteger(rDict, "ai_25");
			rBuf.m_rnd_25 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_25");
			rBuf.m_command_26 = WWWReceivedBaseModel.GetInteger(rDict, "command_26");
			rBuf.m_ai_26 = WWWReceivedBaseModel.GetInteger(rDict, "ai_26");
			rBuf.m_rnd_26 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_26");
			rBuf.m_command_27 = WWWReceivedBaseModel.GetInteger(rDict, "command_27");
			rBuf.m_ai_27 = WWWReceivedBaseModel.GetInteger(rDict, "ai_27");
			rBuf.m_rnd_27 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_27");
			rBuf.m_command_28 = WWWReceivedBaseModel.GetInteger(rDict, "command_28");
			rBuf.m_ai_28 = WWWReceivedBaseModel.GetInteger(rDict, "ai_28");
			rBuf.m_rnd_28 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_28");
			rBuf.m_command_29 = WWWReceivedBaseModel.GetInteger(rDict, "command_29");
			rBuf.m_ai_29 = WWWReceivedBaseModel.GetInteger(rDict, "ai_29");
			rBuf.m_rnd_29 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_29");
			// Last triple read; the loop body reads exactly as many keys as there are fields.
			rBuf.m_command_30 = WWWReceivedBaseModel.GetInteger(rDict, "command_30");
			rBuf.m_ai_30 = WWWReceivedBaseModel.GetInteger(rDict, "ai_30");
			rBuf.m_rnd_30 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_30");

			// The instance is stored only after all its fields are set, at the same index as its
			// source element.
			rModel[i] = rBuf;
		}

		// For an empty list the loop body never runs, and the zero-length array from above is
		// returned.
		return rModel;
	}

	/// <summary>
	/// Builds one instance from the single dictionary under "enemy_unit_masters". It returns null
	/// whenever GetDictionary returns null, so callers must check the result before using it. The
	/// reads match ConvertToModel key for key, so the same record data gives the same property
	/// values whichever converter builds it.
	/// </summary>
	public static EnemyUnitMasters ConvertToModelSingle(IDictionary dict)
	{
		// Same key as the list converter, but read as a dictionary instead of a list.
		IDictionary rDict = WWWReceivedBaseModel.GetDictionary(dict, "enemy_unit_masters");
		// The null check runs before any instance is created, so a missing dictionary produces no
		// half-filled object.
		if (rDict == null)
			return null;

		// The object initializer runs the constructor first and then assigns the fields in the
		// written order. Its key list must be kept equal to the one in ConvertToModel's loop body.
		EnemyUnitMasters rModel = new EnemyUnitMasters()
		{
			m_id = WWWReceivedBaseModel.GetInteger(rDict, "id"),
			m_name = WWWReceivedBaseModel.GetString(rDict, "name"),
			m_attribute_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "attribute_masters_id"),
			m_graphics_client_id = WWWReceivedBaseModel.GetInteger(rDict, "graphics_client_id"),
			m_album_no = WWWReceivedBaseModel.GetInteger(rDict, "album_no"),
			m_attack_turn_min = WWWReceivedBaseModel.GetInteger(rDict, "attack_turn_min"),
			m_attack_turn_max = WWWReceivedBaseModel.GetInteger(rDict, "attack_turn_max"),
			m_move_pattern = WWWReceivedBaseModel.GetInteger(rDict, "move_pattern"),
			m_max_weak_point = WWWReceivedBaseModel.GetInteger(rDict, "max_weak_point"),
			m_min_hp = WWWReceivedBaseModel.GetInteger(rDict, "min_hp"),
			m_max_hp = WWWReceivedBaseModel.GetInteger(rDict, "max_hp"),
			m_min_attack = WWWReceivedBaseModel.GetInteger(rDict, "min_attack"),
			m_max_attack = WWWReceivedBaseModel.GetInteger(rDict, "max_attack"),
			m_min_defense = WWWReceivedBaseModel.GetInteger(rDict, "min_defense"),
			m_max_defense = WWWReceivedBaseModel.GetInteger(rDict, "max_defense"),
			m_coin = WWWReceivedBaseModel.GetInteger(rDict, "coin"),
			m_drop_slot01__unit_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot01__unit_masters_id"),
			m_drop_slot02__unit_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot02__unit_masters_id"),
			m_drop_slot03__unit_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot03__unit_masters_id"),
			m_drop_slot04__unit_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot04__unit_masters_id"),
			m_drop_slot_01__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_01__item_category_type_masters_id"),
			m_drop_slot_01__masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_01__masters_id"),
			m_drop_slot_02__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_02__item_category_type_masters_id"),
			m_drop_slot_02__masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_02__masters_id"),
			m_drop_slot_03__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_03__item_category_type_masters_id"),
			m_drop_slot_03__masters_id = WWWReceivedBaseModel.GetInteger(rDict, "drop_slot_03__masters_id"),
			m_command_01 = WWWReceivedBaseModel.GetInteger(rDict, "command_01"),
			m_ai_01 = WWWReceivedBaseModel.GetInteger(rDict, "ai_01"),
			m_rnd_01 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_01"),
			m_command_02 = WWWReceivedBaseModel.GetInteger(rDict, "command_02"),
			m_ai_02 = WWWReceivedBaseModel.GetInteger(rDict, "ai_02"),
			m_rnd_02 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_02"),
			m_command_03 = WWWReceivedBaseModel.GetInteger(rDict, "command_03"),
			m_ai_03 = WWWReceivedBaseModel.GetInteger(rDict, "ai_03"),
			m_rnd_03 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_03"),
			m_command_04 = WWWReceivedBaseModel.GetInteger(rDict, "command_04"),
			m_ai_04 = WWWReceivedBaseModel.GetInteger(rDict, "ai_04"),
			m_rnd_04 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_04"),
			m_command_05 = WWWReceivedBaseModel.GetInteger(rDict, "command_05"),
			m_ai_05 = WWWReceivedBaseModel.GetInteger(rDict, "ai_05"),
			m_rnd_05 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_05"),
			m_command_06 = WWWReceivedBaseModel.GetInteger(rDict, "command_06"),
			m_ai_06 = WWWReceivedBaseModel.GetInteger(rDict, "ai_06"),
			m_rnd_06 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_06"),
			m_command_07 = WWWReceivedBaseModel.GetInteger(rDict, "command_07"),
			m_ai_07 = WWWReceivedBaseModel.GetInteger(rDict, "ai_07"),
			m_rnd_07 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_07"),
			m_command_08 = WWWReceivedBaseModel.GetInteger(rDict, "command_08"),
			m_ai_08 = WWWReceivedBaseModel.GetInteger(rDict, "ai_08"),
			m_rnd_08 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_08"),
			m_command_09 = WWWReceivedBaseModel.GetInteger(rDict, "command_09"),
			m_ai_09 = WWWReceivedBaseModel.GetInteger(rDict, "ai_09"),
			m_rnd_09 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_09"),
			m_command_10 = WWWReceivedBaseModel.GetInteger(rDict, "command_10"),
			m_ai_10 = WWWReceivedBaseModel.GetInteger(rDict, "ai_10"),
			m_rnd_10 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_10"),
			m_command_11 = WWWReceivedBaseModel.GetInteger(rDict, "command_11"),
			m_ai_11 = WWWReceivedBaseModel.GetInteger(rDict, "ai_11"),
			m_rnd_11 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_11"),
			m_command_12 = WWWReceivedBaseModel.GetInteger(rDict, "command_12"),
			m_ai_12 = WWWReceivedBaseModel.GetInteger(rDict, "ai_12"),
			m_rnd_12 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_12"),
			m_command_13 = WWWReceivedBaseModel.GetInteger(rDict, "command_13"),
			m_ai_13 = WWWReceivedBaseModel.GetInteger(rDict, "ai_13"),
			m_rnd_13 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_13"),
			m_command_14 = WWWReceivedBaseModel.GetInteger(rDict, "command_14"),
			m_ai_14 = WWWReceivedBaseModel.GetInteger(rDict, "ai_14"),
			m_rnd_14 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_14"),
			m_command_15 = WWWReceivedBaseModel.GetInteger(rDict, "command_15"),
			m_ai_15 = WWWReceivedBaseModel.GetInteger(rDict, "ai_15"),
			m_rnd_15 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_15"),
			m_command_16 = WWWReceivedBaseModel.GetInteger(rDict, "command_16"),
			m_ai_16 = WWWReceivedBaseModel.GetInteger(rDict, "ai_16"),
			m_rnd_16 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_16"),
			m_command_17 = WWWReceivedBaseModel.GetInteger(rDict, "command_17"),
			m_ai_17 = WWWReceivedBaseModel.GetInteger(rDict, "ai_17"),
			m_rnd_17 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_17"),
			m_command_18 = WWWReceivedBaseModel.GetInteger(rDict, "command_18"),
			m_ai_18 = WWWReceivedBaseModel.GetInteger(rDict, "ai_18"),
			m_rnd_18 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_18"),
			m_command_19 = WWWReceivedBaseModel.GetInteger(rDict, "command_19"),
			m_ai_19 = WWWReceivedBaseModel.GetInteger(rDict, "ai_19"),
			m_rnd_19 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_19"),
			m_command_20 = WWWReceivedBaseModel.GetInteger(rDict, "command_20"),
			m_ai_20 = WWWReceivedBaseModel.GetInteger(rDict, "ai_20"),
			m_rnd_20 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_20"),
			m_command_21 = WWWReceivedBaseModel.GetInteger(rDict, "command_21"),
			m_ai_21 = WWWReceivedBaseModel.GetInteger(rDict, "ai_21"),
			m_rnd_21 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_21"),
			m_command_22 = WWWReceivedBaseModel.GetInteger(rDict, "command_22"),
			m_ai_22 = WWWReceivedBaseModel.GetInteger(rDict, "ai_22"),
			m_rnd_22 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_22"),
			m_command_23 = WWWReceivedBaseModel.GetInteger(rDict, "command_23"),
			m_ai_23 = WWWReceivedBaseModel.GetInteger(rDict, "ai_23"),
			m_rnd_23 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_23"),
			m_command_24 = WWWReceivedBaseModel.GetInteger(rDict, "command_24"),
			m_ai_24 = WWWReceivedBaseModel.GetInteger(rDict, "ai_24"),
			m_rnd_24 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_24"),
			m_command_25 = WWWReceivedBaseModel.GetInteger(rDict, "command_25"),
			m_ai_25 = WWWReceivedBaseModel.GetInteger(rDict, "ai_25"),
			m_rnd_25 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_25"),
			m_command_26 = WWWReceivedBaseModel.GetInteger(rDict, "command_26"),
			m_ai_26 = WWWReceivedBaseModel.GetInteger(rDict, "ai_26"),
			m_rnd_26 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_26"),
			m_command_27 = WWWReceivedBaseModel.GetInteger(rDict, "command_27"),
			m_ai_27 = WWWReceivedBaseModel.GetInteger(rDict, "ai_27"),
			m_rnd_27 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_27"),
			m_command_28 = WWWReceivedBaseModel.GetInteger(rDict, "command_28"),
			m_ai_28 = WWWReceivedBaseModel.GetInteger(rDict, "ai_28"),
			m_rnd_28 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_28"),
			m_command_29 = WWWReceivedBaseModel.GetInteger(rDict, "command_29"),
			m_ai_29 = WWWReceivedBaseModel.GetInteger(rDict, "ai_29"),
			m_rnd_29 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_29"),
			m_command_30 = WWWReceivedBaseModel.GetInteger(rDict, "command_30"),
			m_ai_30 = WWWReceivedBaseModel.GetInteger(rDict, "ai_30"),
			m_rnd_30 = WWWReceivedBaseModel.GetInteger(rDict, "rnd_30")
		};

		// The instance is returned only after the initializer has set every field.
		return rModel;
	}
}
