/*
 * Parses the review link reply, keeping only the string under the url key.
 */
using System.Collections;

public class LinkGetReviewUrlReceived : WWWReceivedBaseModel
{
    	private string url;

	public string Url{
		get { return url; }
	}

	protected override void ConvertToModel(IDictionary body)
	{
		url = WWWReceivedBaseModel.GetString(body, "url");
    	}
}
