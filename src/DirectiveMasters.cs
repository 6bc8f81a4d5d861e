/*
 * Builds an array of DirectiveMasters from the list under "directive_masters". It copies each
 * element's id, name, client flag and description into private fields that read-only properties
 * expose. The array keeps the server list's order, and there is no single-object converter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DirectiveMasters : IMasters
{
	int m_id;			// 指令書マスターIdカラム
	string m_name;		// 指令書名カラム
	int m_client_flag;	// クライアント利用フラグカラム
	string m_description;

	public int Id{
		get{ return m_id;}
	}

	public string Name{
		get{ return m_name;}
	}

	public int ClientFlag{
		get{ return m_client_flag;}
	}

	public string Description{
		get{ return m_description;}
	}

	public static DirectiveMasters[] CovertToModel(IDictionary dict)
	{
		IList listChannel = WWWReceivedBaseModel.GetList( dict, "directive_masters" );
		int listCount = listChannel.Count;
		DirectiveMasters[] newChanel = new DirectiveMasters[listCount];
		
		for( int i = 0; i < listCount; i++ )
		{
			
			// A non-dictionary element becomes null through the as cast, and that null is still
			// passed to every getter below.
			IDictionary chanelDict = listChannel[i] as IDictionary;
			DirectiveMasters chanelModel = new DirectiveMasters();
			
			
			chanelModel.m_id = WWWReceivedBaseModel.GetInteger( chanelDict, "id" );
			chanelModel.m_name = WWWReceivedBaseModel.GetString( chanelDict, "name" );
			chanelModel.m_client_flag = WWWReceivedBaseModel.GetInteger( chanelDict, "client_flag" );
			chanelModel.m_description = WWWReceivedBaseModel.GetString( chanelDict, "description" );

			newChanel[i] = chanelModel;
		}
		return newChanel;
	}
}
