/*
 * Turns the rows that the base CsvReader loads into CsvDataProp into a list of item records, which
 * callers read through GetTypeCsvData. The constructor reads the file first because setStruct
 * walks intCsvDataMax rows of that data. The list is filled once, and every later read returns the
 * same list object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アイテム情報CSVの読込
/// 1行1アイテム、列はCommon.ITEM_DATAの順、intIdは行番号
/// </summary>
public class ItemReader : CsvReader {

	List<Common.typeItemParams> pacTypeCsvData = new List<Common.typeItemParams>();

	//コンストラクタ
	public ItemReader(string CsvFileName) {
		ReadCSV(CsvFileName);
		setStruct();
	}

	/// <summary>
	/// 構造体に取得したデータを格納
	/// </summary>
	private void setStruct()
	{
		Common.typeItemParams wrkCsvData = new Common.typeItemParams();
		for(int i = 0;i < intCsvDataMax ; i++)
		{
			wrkCsvData.strName = CsvDataProp[i][(int)Common.ITEM_DATA.numStrName];
			wrkCsvData.strItemInfo = CsvDataProp[i][(int)Common.ITEM_DATA.numStrItemInfo];
			// int.Parse throws FormatException on an empty or non-numeric cell, so one bad number
			// stops the constructor.
			wrkCsvData.intAddMaxHp = int.Parse(CsvDataProp[i][(int)Common.ITEM_DATA.numIntAddMaxHp]);
			wrkCsvData.intAddMaxSp = int.Parse(CsvDataProp[i][(int)Common.ITEM_DATA.numIntAddMaxSp]);
			wrkCsvData.intMaxAp = int.Parse(CsvDataProp[i][(int)Common.ITEM_DATA.numIntMaxAp]);
			wrkCsvData.intAddAtt = int.Parse(CsvDataProp[i][(int)Common.ITEM_DATA.numIntAddAtt]);
			wrkCsvData.intAddDef = int.Parse(CsvDataProp[i][(int)Common.ITEM_DATA.numIntAddDef]);
			wrkCsvData.intEtcAdd = int.Parse(CsvDataProp[i][(int)Common.ITEM_DATA.numIntEtcAdd]);
			wrkCsvData.strAttri = CsvDataProp[i][(int)Common.ITEM_DATA.numStrAttri];
			wrkCsvData.intMoney = int.Parse(CsvDataProp[i][(int)Common.ITEM_DATA.numIntMoney]);
			wrkCsvData.intSpUsePoint = int.Parse(CsvDataProp[i][(int)Common.ITEM_DATA.numIntSPUse]);
			wrkCsvData.intAirWay = int.Parse(CsvDataProp[i][(int)Common.ITEM_DATA.numIntAirWay]);
			wrkCsvData.intNowAp = int.Parse(CsvDataProp[i][(int)Common.ITEM_DATA.mumIntNowAp]);
			// intId equals the row's zero-based index, which is also its index in the list; for
			// example, the third item row gets 2.
			wrkCsvData.intId = i;

			pacTypeCsvData.Add(wrkCsvData);
		}
	}

	public List<Common.typeItemParams> GetTypeCsvData
	{
		get{return pacTypeCsvData;}
	}
}
