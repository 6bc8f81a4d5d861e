/*
 * Serializable holder for one URL string, read and written through Url.
 */
using UnityEngine;

[System.Serializable]
public class ConversionData
{

	[SerializeField]
	private string url;
	
	public ConversionData(string url)
	{
		this.url = url;
	}
	
	public string Url { 
	get { return this.url; } 
	set { this.url = value; } 
}
}
