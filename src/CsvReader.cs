/*
 * Loads a CSV text asset from Resources/CsvData into rows of string cells, which subclasses read
 * through CsvDataProp; intCsvDataMax counts the lines read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CsvReader : MonoBehaviour {
   private int intReadCnt = 0;
   private List<List<string>> CSVDATA = new List<List<string>>();

   //読込
   protected void ReadCSV(string strCsvFileName){
      try{
         TextAsset csv = Resources.Load("CsvData/" + strCsvFileName, typeof(TextAsset)) as TextAsset; //csvファイル
         StringReader reader = new StringReader(csv.text);
         csvs(reader);
      }catch(System.NullReferenceException e){
         Debug.Log(e + "CsvData/" + strCsvFileName + "の読み込みに失敗しました。(注：ファイル名に.csvは不要)");
      }
   }

   //取り出し
   private void csvs(StringReader reader){
      //行は.Peekで調べる
      List<string> line = new List<string>();//行
      while(reader.Peek() > -1 ){//csvの最後まで
         line = new List<string>();
         string strLine = reader.ReadLine();
         // Cells are split on every comma with no quote handling.
         string[] kankaku = strLine.Split(',');
         for(int i = 0; i < kankaku.Length; i++){
            line.Add(kankaku[i]);
         }
         CSVDATA.Add(line);
         intReadCnt ++ ;
      }
      reader.Close();
   }

   public List<List<string>> CsvDataProp{
      get{
         return CSVDATA;
      }
      set{
         CSVDATA = value;
      }
   }

   public int intCsvDataMax{
      get{
         return intReadCnt;
      }
   }
}
