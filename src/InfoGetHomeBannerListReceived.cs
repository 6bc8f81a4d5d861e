/*
 * Parses the home banner reply into one array, filled by CHomeBannerList.ConvertToModel and
 * returned unchanged by HomeBannerList.
 */
using System.Collections;

public class InfoGetHomeBannerListReceived : WWWReceivedBaseModel
{
	private CHomeBannerList[] m_home_banner_list; // ホームバナー リスト情報

	public CHomeBannerList[] HomeBannerList {
	   get {
	   	return m_home_banner_list;
	   }
	}
	
	protected override void ConvertToModel(IDictionary body)
	{
		m_home_banner_list = CHomeBannerList.ConvertToModel(body);
	}
}
