/*
 * Loads the test stage and enemy unit tables from CSV text assets under Resources. TestXlsmRead
 * replaces both containers, skips each file's header line and passes every later line to WaveLoad
 * or EnemyLoad. Those methods split the line on commas and parse the columns into TestStageInfo
 * and TestEnemyUnitInfo. The getters return the containers, which are null before the first read.
 */
using UnityEngine;
using System.IO;

public class XlsmReaderManagaer : AbstractManager<XlsmReaderManagaer>  {

	TestStageInfo TestStage;
	TestEnemyUnitInfo TestEnemy;

	string ReadStagePath = "TestStage/TestStage";
	string ReadEnemyUnitPath = "TestStage/EnemyUnit";

	public void TestXlsmRead(){

		// New containers are made on every call, so data from an earlier read is discarded rather
		// than merged.
		TestStage = new TestStageInfo();
		TestEnemy = new TestEnemyUnitInfo();
		//csvファイル読み込み. 
		var textAsset = Resources.Load(ReadStagePath) as TextAsset; 
		
		// textAsset is null if the resource is missing or is not a TextAsset, and reading .text
		// then throws.
		var stringReader = new StringReader(textAsset.text);
		
		//最初の1行は項目名なので、1行飛ばす
		//テキストがない場合、nullが返る
		stringReader.ReadLine(); //ヘッダー部分読み込み
		
		while (stringReader.Peek() > -1) { //Peekは1行先を見て、データがあるか調べる。テキストがない場合、-1が返る
			//csvのデータはカンマで区切られているので分割
			//分割した文字は配列で扱う
			WaveLoad(stringReader.ReadLine());
		}
		

		var textAssetEnemy = Resources.Load(ReadEnemyUnitPath) as TextAsset; 
		
		var stringReaderEnemy = new StringReader(textAssetEnemy.text);
		
		//最初の1行は項目名なので、1行飛ばす
		//テキストがない場合、nullが返る
		stringReaderEnemy.ReadLine(); //ヘッダー部分読み込み
		
		while (stringReaderEnemy.Peek() > -1) { //Peekは1行先を見て、データがあるか調べる。テキストがない場合、-1が返る
			//csvのデータはカンマで区切られているので分割
			//分割した文字は配列で扱う
			EnemyLoad(stringReaderEnemy.ReadLine());
		}

	}

	private void WaveLoad(string line){
		// Columns 0 to 10 map in order to the AddWaveMonster parameters, and the last is true only
		// for the integer 1. Fields are split on every comma with no quote handling, and a
		// non-integer field makes int.Parse throw.
		var values = line.Split(',');

		TestStage.AddWaveMonster(int.Parse(values[0]),
		                         int.Parse(values[1]),
		                         int.Parse(values[2]),
		                         int.Parse(values[3]),
		                         int.Parse(values[4]),
		                         int.Parse(values[5]),
		                         int.Parse(values[6]),
		                         int.Parse(values[7]),
		                         int.Parse(values[8]),
		                         int.Parse(values[9]),
		                         int.Parse(values[10]) == 1);
	}

	private void EnemyLoad(string line){
		var values = line.Split(',');

		// Columns 30 to 49 form the 20-entry AI pattern, so a line needs at least 50 fields or
		// indexing throws.
		int[] AIP = new int[]{int.Parse(values[30]),
			int.Parse(values[31]),
			int.Parse(values[32]),
			int.Parse(values[33]),
			int.Parse(values[34]),
			int.Parse(values[35]),
			int.Parse(values[36]),
			int.Parse(values[37]),
			int.Parse(values[38]),
			int.Parse(values[39]),
			int.Parse(values[40]),
			int.Parse(values[41]),
			int.Parse(values[42]),
			int.Parse(values[43]),
			int.Parse(values[44]),
			int.Parse(values[45]),
			int.Parse(values[46]),
			int.Parse(values[47]),
			int.Parse(values[48]),
			int.Parse(values[49])};
		// Columns 0 to 13 fill the other fields, and column 1 is kept as the raw name text.
		// Columns 14 to 29 are not read here.
		TestEnemy.AddTestEnemy( int.Parse(values[0]),
		                       values[1],
		                       int.Parse(values[2]),
								int.Parse(values[3]),
		                       int.Parse(values[4]),
		                       int.Parse(values[5]),
		                       int.Parse(values[6]),
		                       int.Parse(values[7]),
		                       int.Parse(values[8]),
		                       int.Parse(values[9]),
		                       int.Parse(values[10]),
		                       int.Parse(values[11]),
		                       int.Parse(values[12]),
		                       int.Parse(values[13]),
		                       AIP);

	}

	public TestEnemyUnitInfo GetTestEnemyUnitData(){
		return TestEnemy;
	}


	public TestStageInfo GetTestStageInfo(){
		return TestStage;
	}




}
