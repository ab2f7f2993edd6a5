/*
 * Loads a CSV file through the CsvReader base and turns each row into a typeCsvData, reading its
 * nine columns in the order DATA_NAME gives. The constructor does the whole load, so the list is
 * ready once construction returns.
 */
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
		typeCsvData wrkCsvData = new typeCsvData();
		for(int i = 0;i < intCsvDataMax ; i++)
		{
			wrkCsvData.strTalkCharName = CsvDataProp[i][(int)DATA_NAME.numTalkCharName];
			// "<br>" in the text column becomes a newline. The five Data columns must parse as
			// numbers, or int.Parse and float.Parse throw and loading stops; float.Parse follows
			// the current culture's decimal separator.
			wrkCsvData.strText = CsvDataProp[i][(int)DATA_NAME.numText].Replace("<br>", "\n");
			wrkCsvData.Data1 = int.Parse(CsvDataProp[i][(int)DATA_NAME.numData1]);
			wrkCsvData.Data2 = float.Parse(CsvDataProp[i][(int)DATA_NAME.numData2]);
			wrkCsvData.Data3 = int.Parse(CsvDataProp[i][(int)DATA_NAME.numData3]);
			wrkCsvData.Data4 = float.Parse(CsvDataProp[i][(int)DATA_NAME.numData4]);
			wrkCsvData.Data5 = int.Parse(CsvDataProp[i][(int)DATA_NAME.numData5]);
			wrkCsvData.strEventAttri = CsvDataProp[i][(int)DATA_NAME.numEventAttri];
			wrkCsvData.strMoveObjectName = CsvDataProp[i][(int)DATA_NAME.numMoveObjectName];
			
			// typeCsvData is a struct, so Add stores a copy and each row keeps its own values even
			// though one variable is reused.
			pacTypeCsvData.Add(wrkCsvData);
		}
	}
	
	public List<typeCsvData> GetTypeCsvData
	{
		get{return pacTypeCsvData;}
	}
}
