/*
 * Parses the asset version reply into the string under the domain key and an array of asset
 * version entries.
 */
using System.Collections;

public class InfoGetAssetVersionReceived : WWWReceivedBaseModel
{
	private string domain;
	private CAssetVersionList[] asset_version_list;

	public string Domain{
		get { return domain; }
	}
	public CAssetVersionList[] AssetVersionList{
		get { return asset_version_list; }
	}
	
	protected override void ConvertToModel(IDictionary body)
	{
		domain = WWWReceivedBaseModel.GetString(body, "domain");
		asset_version_list = CAssetVersionList.ConvertToModel(body);
	}
}
