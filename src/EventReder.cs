using UnityEngine;
using System.Collections.Generic;

public class EventReder : CsvReader {

	//構造体
	public struct typeCsvData
	{
		public string strTalkCharName;				// 1
		public string strText;			// 2
		public int Data1;				// 3
		public float Data2;				// 4
		public int Data3;				// 5
		public float Data4;				// 6
		public int Data5;				// 7
		public string strEventAttri;	// 8
		
		public string strMoveObjectName;// 9
	}
	
	public enum DATA_NAME {
		numTalkCharName = 0,
		numText,
		numData1,
		numData2,
		numData3,
		numData4,
		numData5,
		numEventAttri,
		numMoveObjectName
	}
	
	List<typeCsvData> pacTypeCsvData = new List<typeCsvData>();
	
	//コンストラクタ
	public EventReder(string CsvFileName) {
		ReadCSV(CsvFileName);
		setStruct();	
	}
	
	/// <summary>
	/// Sets the struct.
	/// 構造体に取得したデータを格納
	/// </summary>
	private void setStruct()
	{
		// One struct value is reused for every row; the Add call stores a copy each time because
		// typeCsvData is a struct.
		typeCsvData wrkCsvData = new typeCsvData();
		for(int i = 0;i < intCsvDataMax ; i++)
		{
			wrkCsvData.strTalkCharName = CsvDataProp[i][0];
			// A literal <br> in a CSV cell becomes a line break in the text.
			wrkCsvData.strText = CsvDataProp[i][1].Replace("<br>", "\n");
			// Every row must have at least nine columns with numeric Data fields; otherwise Parse
			// or the index throws and the reader stops.
			wrkCsvData.Data1 = int.Parse(CsvDataProp[i][2]);
			wrkCsvData.Data2 = float.Parse(CsvDataProp[i][3]);
			wrkCsvData.Data3 = int.Parse(CsvDataProp[i][4]);
			wrkCsvData.Data4 = float.Parse(CsvDataProp[i][5]);
			wrkCsvData.Data5 = int.Parse(CsvDataProp[i][6]);
			wrkCsvData.strEventAttri = CsvDataProp[i][7];
			wrkCsvData.strMoveObjectName = CsvDataProp[i][8];
			
			pacTypeCsvData.Add(wrkCsvData);
		}
	}
	
	public List<typeCsvData> GetTypeCsvData
	{
		get{return pacTypeCsvData;}
	}
}
