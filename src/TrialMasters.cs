/*
 * Holds trial records made of integer codes and text fields and converts received dictionaries
 * into them. ConvertToModel builds one object per entry of the list under the trial key, keeping
 * the received order. ConvertToModelSingle builds one object from a single dictionary under the
 * same key. Both read the same ten keys into read-only fields.
 */
using System.Collections;

public class TrialMasters : IMasters
{
	//--------------------------------------
	private int m_id;
	private int m_type;
	private int m_client_flag;
	private int m_group_id;
	/// <summary>
	/// The three argument fields differ in type: the first is an int read with GetInteger, while
	/// the second and third are strings read with GetString. Any numeric content in the string
	/// arguments has to be parsed by whoever reads them.
	/// </summary>
	private int m_args_01;
	private string m_args_02		= null;
	private string m_args_03		= null;
	private string m_ordeal_content	= null;
	private int m_cancel_flag;
	private string m_description	= null;

	//======================================
	#region 公開プロパティ

	//--------------------------------------
	public int Id						{ get { return m_id; } }
	public int Type						{ get { return m_type; } }
	public int ClientFlag				{ get { return m_client_flag; } }
	public int GroupId					{ get { return m_group_id; } }
	public int Args01					{ get { return m_args_01; } }
	public string Args02				{ get { return m_args_02; } }
	public string Args03				{ get { return m_args_03; } }
	public string OrdealContent			{ get { return m_ordeal_content; } }
	public int CancelFlag				{ get { return m_cancel_flag; } }
	public string Description			{ get { return m_description; } }

	#endregion


	//======================================
	#region 公開メソッド

	//--------------------------------------
	public static TrialMasters[] ConvertToModel(IDictionary dict)
	{
		IList body_list = WWWReceivedBaseModel.GetList(dict, M_.TRIAL_MASTERS);
		// An absent list gives null, not an empty array; an empty list gives a zero-length array.
		if(body_list == null) return null;

		int body_count = body_list.Count;
		TrialMasters[] models = new TrialMasters[body_count];

		for(int idx = 0; idx < body_count; idx++) 
		{
			// A non-dictionary entry becomes null here instead of raising an exception.
			IDictionary body = body_list[idx] as IDictionary;

			TrialMasters m = new TrialMasters();
			m.m_id				= WWWReceivedBaseModel.GetInteger(body, AI_.ID);
			m.m_type			= WWWReceivedBaseModel.GetInteger(body, AI_.TYPE);
			m.m_client_flag		= WWWReceivedBaseModel.GetInteger(body, AI_.CLIENT_FLAG);
			m.m_group_id		= WWWReceivedBaseModel.GetInteger(body, AI_.GROUP_ID);
			m.m_args_01			= WWWReceivedBaseModel.GetInteger(body, AI_.ARGS_01);
			m.m_args_02			= WWWReceivedBaseModel.GetString(body, AI_.ARGS_02);
			m.m_args_03			= WWWReceivedBaseModel.GetString(body, AI_.ARGS_03);
			m.m_ordeal_content	= WWWReceivedBaseModel.GetString(body, AI_.ORDEAL_CONTENT);
			m.m_cancel_flag		= WWWReceivedBaseModel.GetInteger(body, AI_.CANCEL_FLAG);
			m.m_description		= WWWReceivedBaseModel.GetString(body, AI_.DESCRIPTION);

			models[idx] = m;
		}
		return models;
  	}

	//--------------------------------------
	public static TrialMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, M_.TRIAL_MASTERS);
		// Returns null when no dictionary is found under the key.
		if(body == null) return null;

		// Reads the same keys into the same fields as the loop in ConvertToModel; change both
		// together.
		TrialMasters models = new TrialMasters
		{
			m_id = WWWReceivedBaseModel.GetInteger(body, AI_.ID),
			m_type = WWWReceivedBaseModel.GetInteger(body, AI_.TYPE),
			m_client_flag = WWWReceivedBaseModel.GetInteger(body, AI_.CLIENT_FLAG),
			m_group_id = WWWReceivedBaseModel.GetInteger(body, AI_.GROUP_ID),
			m_args_01 = WWWReceivedBaseModel.GetInteger(body, AI_.ARGS_01),
			m_args_02 = WWWReceivedBaseModel.GetString(body, AI_.ARGS_02),
			m_args_03 = WWWReceivedBaseModel.GetString(body, AI_.ARGS_03),
			m_ordeal_content = WWWReceivedBaseModel.GetString(body, AI_.ORDEAL_CONTENT),
			m_cancel_flag = WWWReceivedBaseModel.GetInteger(body, AI_.CANCEL_FLAG),
			m_description = WWWReceivedBaseModel.GetString(body, AI_.DESCRIPTION),
		};

		return models;
	}

	#endregion
}
