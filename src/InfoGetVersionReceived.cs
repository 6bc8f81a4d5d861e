/*
 * Parses the version reply into three strings and two integer flags, each read by key through the
 * base class GetString and GetInteger helpers.
 */
using System.Collections;

public class InfoGetVersionReceived : WWWReceivedBaseModel
{
    	private string m_version;
	private string m_url;
	private string m_message;
	private int m_primary_flag;
	private int m_application_flag;

	public string Version{
		get { return m_version; }
	}

	public string Url{
		get { return m_url; }
	}

	public string Message{
		get { return m_message; }
	}

	public int PrimaryFlag{
		get { return m_primary_flag; }
	}

	public int ApplicationFlag{
		get { return m_application_flag; }
	}
	
	protected override void ConvertToModel(IDictionary body)
	{
		m_version = WWWReceivedBaseModel.GetString(body, "version");
		m_url = WWWReceivedBaseModel.GetString(body, "url");
		m_message = WWWReceivedBaseModel.GetString(body, "message");
		m_primary_flag = WWWReceivedBaseModel.GetInteger(body, "primary_flag");
		// ApplicationFlag is filled from the for_review_flag key, not from a key that matches its
		// own name.
		m_application_flag = WWWReceivedBaseModel.GetInteger(body, "for_review_flag");
	}
}
