/*
 * Converts "merge_user_teams" entries from a response dictionary into team records, each with a
 * rod id, a team number and its unit list. The array form walks a list, and the single form reads
 * one object under the same key. In both, the team's own dictionary is handed to
 * CUserTeamUnits.ConvertToModel, so the unit list is read from inside each team.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// マージユーザチーム
/// </summary>
public class CMergeUserTeam
{
	private int m_rods_masters_id;			/// ロッドマスターID
	private int m_user_teams_number;			/// ユーザーチーム番号
	private CUserTeamUnits[] m_user_team_units;	/// チームユニットリスト

	/// <summary>
	/// ロッドマスターIDのプロパティ
	/// </summary>
	public int RodsMastersId {
		get {
			return this.m_rods_masters_id;
		}
	}

	/// <summary>
	/// ユーザーチーム番号のプロパティ
	/// </summary>
	public int UserTeamsNumber {
		get {
			return this.m_user_teams_number;
		}
	}

	/// <summary>
	/// ユーザチームユニットリストのプロパティ
	/// </summary>
	public CUserTeamUnits[] UserTeamUnits {
		get {
			return this.m_user_team_units;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
	/// <returns>CMergeUserTeam[]</returns>
    public static CMergeUserTeam[] ConvertToModel(IDictionary dict)
    {
		IList merge_user_team = WWWReceivedBaseModel.GetList(dict, "merge_user_teams");
		// Returns null, not an empty array, when the list is absent; zero elements give a
		// zero-length array.
		if (merge_user_team == null) {
			return null;
		}
		int count = merge_user_team.Count;

		CMergeUserTeam[] models = new CMergeUserTeam[count];
		for (int i = 0; i < count; i++) {
			IDictionary _data = merge_user_team[i] as IDictionary;
			CMergeUserTeam model = new CMergeUserTeam();

			// The key is the singular "rod_masters_id" although the field name says "rods". The
			// key string must match the response, not the field name.
			model.m_rods_masters_id = WWWReceivedBaseModel.GetInteger(_data, "rod_masters_id");
			model.m_user_teams_number = WWWReceivedBaseModel.GetInteger(_data, "user_teams_number");
			// Passes the element, not the outer dict, so each team gets only the units nested in
			// its own entry.
			model.m_user_team_units = CUserTeamUnits.ConvertToModel(_data);

			models[i] = model;
		}
		
		return models;
    }

	/// <summary>
	/// IDictionaryからモデルに変換します。
	/// </summary>
	/// <param name="dict">IDictionary</param>
	/// <returns>CMergeUserTeam</returns>
	public static CMergeUserTeam ConvertToModelSingle(IDictionary dict)
	{
		IDictionary merge_user_team = WWWReceivedBaseModel.GetDictionary(dict, "merge_user_teams");
		if (merge_user_team == null) {
			return null;
		}
		
		CMergeUserTeam model = new CMergeUserTeam();
		model.m_rods_masters_id = WWWReceivedBaseModel.GetInteger(merge_user_team, "rod_masters_id");
		model.m_user_teams_number = WWWReceivedBaseModel.GetInteger(merge_user_team, "user_teams_number");
		// As in the array form, the units are read from inside the single team object.
		model.m_user_team_units = CUserTeamUnits.ConvertToModel(merge_user_team);

		return model;
	}

}
